/*
 * Routes received sync objects named "soiltestreportpdf" to the version-1 PDF factory. It holds
 * that factory, injected through the constructor, and implements IObj_Factory by forwarding only
 * the fast-update overload, so revisions arriving here are queued into FastUpdates rather than
 * saved directly.
 */
namespace CropRecordsClientDB
{
    using System.Collections.Generic;
    
    // Setup Dependency Injection
    using CropRecordsPCL;
    using Microsoft.Extensions.Logging;
    
    using Newtonsoft.Json;
    using CropRecordsPCL.Models;

    [Attribute_SyncObjectName_Received("soiltestreportpdf")]
    [SRDISingleton]
    class Obj_SoilTestReportPDF_Factory : IObj_Factory
    {
        Obj_SoilTestReportPDF_V1_Factory Version1Factory;

        public Obj_SoilTestReportPDF_Factory(Obj_SoilTestReportPDF_V1_Factory obj_SoilTestReportPDF_V1_Factory)
        {
            this.Version1Factory = obj_SoilTestReportPDF_V1_Factory;
        }

        /// <summary>
        /// The list is passed by ref straight through, and on success the version-1 factory appends
        /// the PDF row and its revision to it.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return this.Version1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}

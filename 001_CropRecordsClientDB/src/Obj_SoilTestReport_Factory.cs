/*
 * Routes received sync objects named "soiltestreport" to the version-1 soil test report factory.
 * The constructor injects that factory, and ProcessRevision forwards only the fast-update
 * overload, so incoming revisions are queued on FastUpdates rather than written to the database
 * here.
 */
namespace CropRecordsClientDB
{
    using System.Collections.Generic;
    
    // Setup Dependency Injection
    using CropRecordsPCL;
    using Microsoft.Extensions.Logging;
    
    using Newtonsoft.Json;
    using CropRecordsPCL.Models;

    [Attribute_SyncObjectName_Received("soiltestreport")]
    [SRDISingleton]
    class Obj_SoilTestReport_Factory : IObj_Factory
    {
        Obj_SoilTestReport_V1_Factory Version1Factory;

        public Obj_SoilTestReport_Factory(Obj_SoilTestReport_V1_Factory obj_SoilTestReport_V1_Factory)
        {
            this.Version1Factory = obj_SoilTestReport_V1_Factory;
        }

        /// <summary>
        /// The ref list goes straight through, and on success it gains the report row followed by
        /// its revision.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return this.Version1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}

/*
 * Handles received sync revisions for soil test report formats. Each revision, the device user and
 * the shared list of fast updates go straight to the version 1 factory, which does all the work.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("soiltestreportformat")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_SoilTestReportFormat_Factory : IObj_Factory
    {
        Obj_SoilTestReportFormat_V1_Factory soiltestreportformat_V1_factory;
        public Obj_SoilTestReportFormat_Factory(Obj_SoilTestReportFormat_V1_Factory obj_SoilTestReportFormat_V1_Factory)
        {
            soiltestreportformat_V1_factory = obj_SoilTestReportFormat_V1_Factory;
        }

        /// <summary>
        /// FastUpdates is passed by ref so the version 1 factory can add entries to the caller's
        /// own list.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return soiltestreportformat_V1_factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}

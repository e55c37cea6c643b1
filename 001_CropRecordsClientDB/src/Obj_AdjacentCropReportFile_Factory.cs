/*
 * Receives sync revisions for the object name adjacentcropreportfile and passes each one, together
 * with the caller's FastUpdates list, to the injected V1 factory; the class has no other logic or
 * state.
 */
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsClientDB;
using Newtonsoft.Json;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("adjacentcropreportfile")]
    [SRDISingleton]
    internal class Obj_AdjacentCropReportFile_Factory : IObj_Factory
    {
        private Obj_AdjacentCropReportFile_V1_Factory _obj_AdjacentCropReportFile_V1_Factory;

        public Obj_AdjacentCropReportFile_Factory( Obj_AdjacentCropReportFile_V1_Factory obj_AdjacentCropReportFile_V1_Factory)
        {
            _obj_AdjacentCropReportFile_V1_Factory = obj_AdjacentCropReportFile_V1_Factory;
        }

        /// <summary>
        /// Calls only the batched V1 overload, so the change is queued in FastUpdates rather than
        /// written during this call.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _obj_AdjacentCropReportFile_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}

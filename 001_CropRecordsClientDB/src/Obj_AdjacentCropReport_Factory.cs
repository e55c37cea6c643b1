/*
 * Registered for the sync object name adjacentcropreport, it passes each received revision and the
 * shared FastUpdates list to the injected V1 factory and returns that factory's result unchanged.
 */
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsClientDB;
using Newtonsoft.Json;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("adjacentcropreport")]
    [SRDISingleton]
    internal class Obj_AdjacentCropReport_Factory : IObj_Factory
    {
        private Obj_AdjacentCropReport_V1_Factory _obj_AdjacentCropReport_V1_Factory;


        public Obj_AdjacentCropReport_Factory( Obj_AdjacentCropReport_V1_Factory obj_AdjacentCropReport_V1_Factory)
        {
            _obj_AdjacentCropReport_V1_Factory = obj_AdjacentCropReport_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Uses the batched V1 overload, so the change is only queued here.
            return _obj_AdjacentCropReport_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}

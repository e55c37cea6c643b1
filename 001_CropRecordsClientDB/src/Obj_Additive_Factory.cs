/*
 * Registers a singleton handler for received sync objects named additive. It passes each revision
 * to the injected version 1 factory's fast-update overload, so rows are queued into FastUpdates
 * rather than written at once.
 */
using System.Collections.Generic;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingleton()]
    [Attribute_SyncObjectName_Received("additive")]
    class Obj_Additive_Factory : IObj_Factory
    {
        private Obj_Additive_V1_Factory s = null;
        public Obj_Additive_Factory(Obj_Additive_V1_Factory obj_Additive_V1_Factory)
        {
            s = obj_Additive_V1_Factory;
        }
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = s.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);

            return result;

        }

    }
}

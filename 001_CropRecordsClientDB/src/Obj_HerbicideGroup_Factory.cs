/*
 * Registers a singleton handler for received herbicidegroup sync objects. Each revision goes to
 * the injected version 1 factory's fast-update overload, which queues the row and its revision
 * into FastUpdates instead of writing them.
 */
using System.Collections.Generic;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingleton()]
    [Attribute_SyncObjectName_Received("herbicidegroup")]
    class Obj_HerbicideGroup_Factory : IObj_Factory
    {
        private Obj_HerbicideGroup_V1_Factory s;

        public Obj_HerbicideGroup_Factory(Obj_HerbicideGroup_V1_Factory obj_HerbicideGroup_V1_Factory)
        {
            s = obj_HerbicideGroup_V1_Factory;
        }
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return s.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }

    }
}

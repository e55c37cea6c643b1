/*
 * Handles received filereference objects by passing each revision, the user and the fast-update
 * list to the version-1 factory supplied through the constructor, and returns its
 * ProcessRevisionResult unchanged. The list is passed by reference, so the entries the inner
 * factory queues reach the caller.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("filereference")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_FileReference_Factory : IObj_Factory
    {
        Obj_FileReference_V1_Factory _obj_FileReference_V1_Factory;
        public Obj_FileReference_Factory(Obj_FileReference_V1_Factory obj_FileReference_V1_Factory)
        {
            _obj_FileReference_V1_Factory = obj_FileReference_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref System.Collections.Generic.List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            return _obj_FileReference_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}

/*
 * Handles received "farmstoragelocation" revisions by forwarding the revision, device user and
 * FastUpdates list to the static V1 factory whatever the ObjectVersion, returning its result
 * unchanged.
 */
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("farmstoragelocation")]
    internal class Obj_FarmStorageLocation_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return Obj_FarmStorageLocation_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}

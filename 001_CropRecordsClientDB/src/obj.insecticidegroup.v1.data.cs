/*
 * Handles received "insecticidegroup" revisions by handing the revision, device user and
 * FastUpdates list to the static V1 factory for every ObjectVersion and returning its result.
 */
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("insecticidegroup")]
    internal class Obj_InsecticideGroup_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return Obj_InsecticideGroup_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}

/*
 * Handles received "map3dreport" revisions by passing the revision, device user and FastUpdates
 * list to the static V1 factory for any ObjectVersion and returning its result.
 */
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("map3dreport")]
    internal class Obj_Map3DReports_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return Obj_Map3DReports_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}

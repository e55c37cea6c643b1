/*
 * Handles received "map3dreportfield" revisions by forwarding the revision, device user and
 * FastUpdates list to the static V1 factory regardless of ObjectVersion, returning its result.
 */
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("map3dreportfield")]
    internal class Obj_Map3DReportFields_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return Obj_Map3DReportFields_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}

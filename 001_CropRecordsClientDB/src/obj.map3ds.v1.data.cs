using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Handles "map3d" revisions. Versions 1 and 2 are matched exactly, and everything else goes to
    /// V3.
    /// </summary>
    [Attribute_SyncObjectName_Received("map3d")]
    internal class Obj_Map3Ds_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
            {
                return Obj_Map3Ds_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if(revision.ObjectVersion == 2)
            {
                return Obj_Map3Ds_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            // Reached for version 3 and any other unmatched value, including 0 and versions above
            // 3.
            return Obj_Map3Ds_V3_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}

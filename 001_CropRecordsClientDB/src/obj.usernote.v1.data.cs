using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Handles "usernote" revisions; all versions go to the V1 processor.
    /// </summary>
    [Attribute_SyncObjectName_Received("usernote")]
    internal class Obj_UserNote_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return Obj_UserNote_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    /// <summary>
    /// Write-access check for UserNote rows.
    /// </summary>
    public static class UserNote_Manager
    {
        /// <summary>
        /// Always returns true, ignoring both the row and UserID.
        /// </summary>
        public static bool UserHasWriteAccess(this UserNote usernote, Guid UserID)
        {
            return true;
        }
    }
}

using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Handles "userdata" revisions for versions 1 through 5 by exact match; any other value,
    /// including 0 or anything above 6, is sent to V6.
    /// </summary>
    [Attribute_SyncObjectName_Received("userdata")]
    internal class Obj_UserData_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
            {
                return Obj_UserData_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 2)
            {
                return Obj_UserData_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 3)
            {
                return Obj_UserData_V3_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 4)
            {
                return Obj_UserData_V4_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 5)
            {
                return Obj_UserData_V5_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                // Covers version 6 and every unmatched version, so a new version must get its own
                // branch above this one.
                return Obj_UserData_V6_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }
    }

    /// <summary>
    /// Write-access check for UserData rows.
    /// </summary>
    public static class UserData_Manager
    {
        /// <summary>
        /// Always returns false whatever the row or UserID, so no user is granted write access
        /// through this check.
        /// </summary>
        public static bool UserHasWriteAccess(this UserData userdata, Guid UserID)
        {
            bool ret = false;
            return ret;
        }
    }
}

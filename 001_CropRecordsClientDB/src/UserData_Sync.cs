/*
 * Builds the outgoing sync payload for a userdata revision as an Obj_UserData_V6. It loads the
 * user by the revision's row ID and copies all fields for a live row. For a deleted row it sends
 * only the ID.
 */
namespace CropRecordsClientDB
{
    #region Sync
    [Attribute_SyncObjectName_Revision("userdata")]
    public class UserData_Sync : IObj_Sync
    {
        public UserData_Sync()
        {
            ObjectName = "userdata";
            ObjectNamePlural = "userdata";
            // LatestVersion 6 matches the V6 sync object that ToSyncObject creates.
            LatestVersion = 6;
        }

        protected override object GetSyncObject(Revision revision)
        {
            // If no row exists, Load still leaves UserID equal to RowID and all other fields at
            // their defaults.
            UserData userdata = new UserData(revision.DBInfo, revision.RowID);
            userdata.UserID = revision.RowID;
            return ToSyncObject(userdata, revision);
        }
        public object ToSyncObject(UserData userdata, Revision revision)
        {
            object o = null;

            try
            {
                CropRecordsPCL.Sync.Obj_UserData_V6 sync = new CropRecordsPCL.Sync.Obj_UserData_V6();

                sync.UserID = userdata.UserID;

                // When either the stored row or the revision is deleted, only UserID is sent and
                // every other field stays at the V6 object's defaults.
                if (!userdata.Deleted && !revision.Deleted)
                {
                    sync.Administrator = userdata.Administrator;
                    sync.AdminCropPermissions = userdata.AdminCropPermissions;
                    sync.AdminWeedPermissions = userdata.AdminWeedPermissions;
                    sync.AdminHerbicidePermissions = userdata.AdminHerbicidePermissions;
                    sync.SwatMapsGeneration = userdata.SwatMapsGeneration;
                    sync.QualeVex = userdata.QualeVex;
                    sync.SwatMapBuilder = userdata.SwatMapBuilder;
                    sync.BeldavioEmployee = userdata.BeldavioEmployee;
                }

                o = sync;

            }
            catch { }
            // Returns null if anything inside the try throws.
            return o;
        }
    }
    #endregion
}

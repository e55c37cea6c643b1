/*
 * Turns a stored crop group into the version 1 object sent during sync. GetSyncObject loads the
 * group named by the revision's row ID. ToSyncObject copies its ID and, unless the group or the
 * revision is deleted, its name.
 */
namespace CropRecordsClientDB
{
    using System.Data.SQLite;
    using Newtonsoft.Json;
    using System.IO.Compression;
    using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
    using CropRecordsPCL;
    using CropRecordsPCL.Services;
    using CropRecordsPCL.Helper;
    using CropRecordsPCL.Models;
    using CropRecordsPCL.Sync;
    using CropRecordsClientDB;

    [Attribute_SyncObjectName_Revision("cropgroups")]
    public class CropGroup_Sync : IObj_Sync
    {
        public CropGroup_Sync()
        {
            ObjectName = "cropgroup";
            ObjectNamePlural = "cropgroups";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            CropGroup cropGroup = new CropGroup(revision.DBInfo, revision.RowID);
            // Load clears CropGroupID when no row is found, so the revision's ID is put back to
            // keep the outgoing object identified.
            cropGroup.CropGroupID = revision.RowID;
            return ToSyncObject(cropGroup, revision);
        }

        public object ToSyncObject(CropGroup cropgroup, Revision revision)
        {
            object item = null;
            try
            {
                Obj_CropGroup_V1 obj_CropGroup_V = new Obj_CropGroup_V1();
                obj_CropGroup_V.CropGroupID = cropgroup.CropGroupID;
                if (!cropgroup.Deleted && !revision.Deleted)
                {
                    obj_CropGroup_V.CropGroupName = cropgroup.CropGroupName;
                }
                item = obj_CropGroup_V;
            }
            catch
            {
            }
            // Null when building the object threw.
            return item;
        }
    }
}

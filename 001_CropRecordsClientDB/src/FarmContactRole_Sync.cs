/*
 * Turns a stored farm contact role into a version 1 sync object for an outgoing revision. A
 * deleted role or revision sends only its ID.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Sync;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("farmcontactroles")]
    public class FarmContactRole_Sync : IObj_Sync
    {
        /// <summary>
        /// The singular and plural names and version number identify this object type to the sync
        /// code.
        /// </summary>
        public FarmContactRole_Sync()
        {
            this.ObjectName = "farmcontactrole";
            this.ObjectNamePlural = "farmcontactroles";
            this.LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            FarmContactRole farmcontactrole = new FarmContactRole(revision.DBInfo, revision.RowID);
            // The ID is set again after loading because Load clears it to Guid.Empty when no row
            // is found, and the sync object must still carry the revision's row ID.
            farmcontactrole.FarmContactRoleID = revision.RowID;
            object syncobject = ToSyncObject(farmcontactrole, revision);
            return syncobject;
        }

        public object ToSyncObject(FarmContactRole farmcontactrole, Revision revision)
        {
            // Stays null and is returned as null if anything in the conversion throws.
            object SyncObject = null;
            try
            {
                Obj_FarmContactRole_V1 syncobj = new CropRecordsPCL.Sync.Obj_FarmContactRole_V1();
                syncobj.FarmContactRoleID = farmcontactrole.FarmContactRoleID;
                // When either the row or the revision is deleted, the contact, role, phone and
                // email fields are left at their defaults.
                if (farmcontactrole.Deleted==false && revision.Deleted==false)
                {
                    syncobj.FarmContactID = farmcontactrole.FarmContactID;
syncobj.Role = farmcontactrole.Role;
syncobj.Cellular = farmcontactrole.Cellular;
syncobj.Email = farmcontactrole.Email;
                }

                SyncObject = syncobj;
            }
            catch
            {
            }

            return SyncObject;
        }
    }
}

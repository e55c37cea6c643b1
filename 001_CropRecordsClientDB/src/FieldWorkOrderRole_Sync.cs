/*
 * Builds outgoing V1 sync payloads for field work order roles from stored revisions. GetSyncObject
 * creates a row for the revision's RowID and passes it, with the revision, to ToSyncObject.
 * ToSyncObject copies the ID always and copies the other fields only for live records.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("fieldworkorderroles")]
    public class FieldWorkOrderRole_Sync : IObj_Sync
    {
        public FieldWorkOrderRole_Sync()
        {
            ObjectName = "fieldworkorderrole";
            ObjectNamePlural = "fieldworkorderroles";
            // Version 1 is the only payload shape this class builds.
            LatestVersion = 1;
        }
        protected override object GetSyncObject(Revision revision)
        {
            FieldWorkOrderRole fieldworkorderrole = new FieldWorkOrderRole(revision.DBInfo, revision.RowID);
            fieldworkorderrole.FieldWorkOrderRoleID = revision.RowID;

            return ToSyncObject(fieldworkorderrole, revision);
        }


        public object ToSyncObject(FieldWorkOrderRole fieldworkorderrole, Revision revision)
        {
            object oReturn = null;
            try
            {

                Obj_FieldWorkOrderRole_V1 obj_V1 = new Obj_FieldWorkOrderRole_V1();
                obj_V1.FieldWorkOrderRoleID = fieldworkorderrole.FieldWorkOrderRoleID;
                // A deleted row or a delete revision produces an ID-only payload, leaving the
                // other fields at their defaults.
                if (fieldworkorderrole.Deleted == false && revision.Deleted == false)
                {
                    obj_V1.FieldWorkOrderID = fieldworkorderrole.FieldWorkOrderID;
                    obj_V1.FarmContactID = fieldworkorderrole.FarmContactID;
                    obj_V1.Role = fieldworkorderrole.Role;
                }
                oReturn = obj_V1;

            }
            catch
            {
            }

            // Any exception is swallowed, so callers get null instead of an error.
            return oReturn;
        }
    }
}

/*
 * Turns a stored company–contact role row into the versioned sync object Obj_CompanyContactRole_V1
 * when a revision is sent. The constructor sets the object names and marks version 1 as the
 * latest; GetSyncObject loads the row that the revision points to and passes it to ToSyncObject,
 * which fills the payload.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("companycontactroles")]
    public class CompanyContactRole_Sync : IObj_Sync
    {
        public CompanyContactRole_Sync() : base()
        {
            this.ObjectName = "companycontactrole";
            this.ObjectNamePlural = "companycontactroles";
            this.LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            // The load may fail and clear the ID, and the initializer runs after the constructor,
            // so it puts revision.RowID back and the sync object still carries the row's key.
            CompanyContactRole companycontactrole = new CompanyContactRole(revision.DBInfo, revision.RowID)
            {
                CompanyContactRoleID = revision.RowID
            };

            return this.ToSyncObject(companycontactrole, revision);
        }

        public object ToSyncObject(CompanyContactRole companycontactrole, Revision revision)
        {
            object ret = null;

            try
            {
                // The ID is always copied; the other fields are filled only for a row that is live
                // on both sides.
                Obj_CompanyContactRole_V1 o = new Obj_CompanyContactRole_V1()
                {
                    CompanyContactRoleID = companycontactrole.CompanyContactRoleID
                };

                // If either the row or the revision is marked deleted, the payload carries only
                // the ID, and every other field keeps its default.
                if (companycontactrole.Deleted == false &&
                    revision.Deleted == false)
                {
                    o.ContactID = companycontactrole.ContactID;
                    o.CompanyID = companycontactrole.CompanyID;
                    o.IsConsultant = companycontactrole.IsConsultant;
                    o.IsFarmer = companycontactrole.IsFarmer;
                    o.IsHarvester = companycontactrole.IsHarvester;
                    o.IsSprayOperator = companycontactrole.IsSprayOperator;
                    o.IsVariableRateOperator = companycontactrole.IsVariableRateOperator;
                    o.IsSeederOperator = companycontactrole.IsSeederOperator;
                    o.IsSoilTestOperator = companycontactrole.IsSoilTestOperator;
                    o.IsFieldOperator = companycontactrole.IsFieldOperator;
                    o.IsFertilizerOperator = companycontactrole.IsFertilizerOperator;
                    o.IsFieldScoutingOperator = companycontactrole.IsFieldScoutingOperator;
                    o.WholeFarmPermission = companycontactrole.WholeFarmPermission;
                    o.Active = companycontactrole.Active;
                    o.IsCompanyAdministrator = companycontactrole.IsCompanyAdministrator;
                }

                ret = o;
            }
            catch
            {

            }
            // Any exception during the copy is swallowed, so the caller gets null instead of a
            // partial object.
            return ret;
        }

    }
}

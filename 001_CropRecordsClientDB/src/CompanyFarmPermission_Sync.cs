/*
 * Turns a stored companyfarmpermission row into a version-1 sync object for a revision.
 * GetSyncObject loads the row for revision.RowID and passes it, with the revision, to
 * ToSyncObject. ToSyncObject always copies the ID, and copies the other fields only when neither
 * the row nor the revision is deleted.
 */
using System.Data.SQLite;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
	[Attribute_SyncObjectName_Revision("companyfarmpermissions")]
	public class CompanyFarmPermission_Sync : IObj_Sync
	{
		public CompanyFarmPermission_Sync()
		{
			// Sets the singular and plural names and the latest version number (1) that this sync
			// handler reports.
			ObjectName = "companyfarmpermission";
			ObjectNamePlural = "companyfarmpermissions";
LatestVersion = 1;
		}
		protected override object GetSyncObject(Revision revision)
		{
			var o = new CompanyFarmPermission(revision.DBInfo, revision.RowID);
			// Load clears the ID to Empty when no row exists, so it is put back here to keep the
			// revision's row ID on the result.
			o.CompanyFarmPermissionID = revision.RowID;
			return ToSyncObject(o, revision);
		}
		public object ToSyncObject(CompanyFarmPermission companyfarmpermission, Revision revision)
		{
			try
			{
				object obj = null;
				
				
				///=======================================================
				/// Create the object (but not sub-objects)
				/// ===========================================
				Obj_CompanyFarmPermission_V1 companyfarmpermission2 = new Obj_CompanyFarmPermission_V1();

				///Set the CompanyFarmPermissionID
				companyfarmpermission2.CompanyFarmPermissionID = companyfarmpermission.CompanyFarmPermissionID;
				// A deleted row or revision yields an object that carries only its ID; every other
				// field keeps whatever a new Obj_CompanyFarmPermission_V1 holds.
				if (!companyfarmpermission.Deleted && !revision.Deleted)
				{
				///Set the FarmID
				companyfarmpermission2.FarmID = companyfarmpermission.FarmID;

				///Set the CompanyID
				companyfarmpermission2.CompanyID = companyfarmpermission.CompanyID;

				///Set the IsConsultant
				companyfarmpermission2.IsConsultant = companyfarmpermission.IsConsultant;

				///Set the IsFarmer
				companyfarmpermission2.IsFarmer = companyfarmpermission.IsFarmer;

				///Set the IsHarvester
				companyfarmpermission2.IsHarvester = companyfarmpermission.IsHarvester;

				///Set the IsSprayOperator
				companyfarmpermission2.IsSprayOperator = companyfarmpermission.IsSprayOperator;

				///Set the IsVariableRateOperator
				companyfarmpermission2.IsVariableRateOperator = companyfarmpermission.IsVariableRateOperator;

				///Set the IsSeederOperator
				companyfarmpermission2.IsSeederOperator = companyfarmpermission.IsSeederOperator;

				///Set the IsSoilTestOperator
				companyfarmpermission2.IsSoilTestOperator = companyfarmpermission.IsSoilTestOperator;

				///Set the IsFieldOperator
				companyfarmpermission2.IsFieldOperator = companyfarmpermission.IsFieldOperator;

				///Set the IsFertilizerOperator
				companyfarmpermission2.IsFertilizerOperator = companyfarmpermission.IsFertilizerOperator;

				///Set the IsFieldScoutingOperator
				companyfarmpermission2.IsFieldScoutingOperator = companyfarmpermission.IsFieldScoutingOperator;

				///Set the WholeFarmPermission
				companyfarmpermission2.WholeFarmPermission = companyfarmpermission.WholeFarmPermission;

				///Set the Active
				companyfarmpermission2.Active = companyfarmpermission.Active;
				

				}

				
				obj = companyfarmpermission2;
				return obj;
			}
			catch
			{

			}
			// Any exception while copying is swallowed, and the method returns null instead of a
			// sync object.
			return null;
		}

}
}

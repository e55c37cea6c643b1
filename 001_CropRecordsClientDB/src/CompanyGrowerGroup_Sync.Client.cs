/*
 * Turns a stored company grower group into its version 1 sync object for an outgoing revision.
 * GetSyncObject loads the row by the revision's RowID, and ToSyncObject copies its fields, filling
 * only the ID when either the row or the revision is deleted.
 */
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using CropRecordsPCL;

namespace CropRecordsClientDB;

[Attribute_SyncObjectName_Revision("companygrowergroups")]
public class CompanyGrowerGroup_Sync : IObj_Sync
{
	public CompanyGrowerGroup_Sync()
	{
		ObjectName = "companygrowergroup";
		ObjectNamePlural = ObjectName + "s";
		
		LatestVersion = 1;
	}
	
	protected override object GetSyncObject(Revision revision)
	{
		CompanyGrowerGroup companygrowergroup = new CompanyGrowerGroup(revision.DBInfo, revision.RowID);
		// Sets the ID explicitly so the sync object carries the revision's RowID even when no
		// stored row was found.
		companygrowergroup.CompanyGrowerGroupID = revision.RowID; //Could be a New CompanyGrowerGroup
		return ToSyncObject(companygrowergroup, revision);
	}
	public object ToSyncObject(CompanyGrowerGroup companygrowergroup, Revision revision)
	{
		object val = null;
		try
		{
			Obj_CompanyGrowerGroup_V1 cs1 = new Obj_CompanyGrowerGroup_V1();
			cs1.CompanyGrowerGroupID = companygrowergroup.CompanyGrowerGroupID;
			
			if (!companygrowergroup.Deleted && !revision.Deleted)
			{
				cs1.FileSyncDirectoryName = companygrowergroup.FileSyncDirectoryName.ToString();
				cs1.CompanyID = companygrowergroup.CompanyID;
				cs1.GrowerGroupName = companygrowergroup.GrowerGroupName;
			}
	
			val = cs1;
		}
		catch 
		{
		}
		// Stays null if anything above threw, never a partly filled object.
		return val;
	}
}

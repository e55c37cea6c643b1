/*
 * Applies an incoming version 1 company grower group revision to the local database in one of two
 * ways. The first ProcessRevision loads the stored row, overwrites its fields from the JSON
 * payload and saves it at once with the converted revision. The second builds a detached
 * fast-update row plus a fast-update revision and appends both to the caller's list for a later
 * batch write. Both report failure through ProcessRevisionResult instead of throwing.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using JalmeDor.Core.Login;
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
	[SRDISingleton()]
	internal class Obj_CompanyGrowerGroup_V1_Factory
	{
		//Primary Method to handle an incoming new revision 
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
		{
			var pr = new ProcessRevisionResult();
			try
			{
				// The payload is the JSON produced by the sending side's version 1 sync object.
				var cs1 = JsonConvert.DeserializeObject<Obj_CompanyGrowerGroup_V1>(revision.ObjectData);
	
				//Get Database Copy of the CompanyGrowerGroup - including any local changes to it
				var companygrowergroup = new CompanyGrowerGroup(revision.DBInfo, cs1 .CompanyGrowerGroupID);
	
				companygrowergroup.CompanyGrowerGroupID = cs1 .CompanyGrowerGroupID;
				companygrowergroup.FileSyncDirectoryName = cs1 .FileSyncDirectoryName;
				companygrowergroup.CompanyID = cs1 .CompanyID;
				companygrowergroup.GrowerGroupName = cs1 .GrowerGroupName;

				
				// Deletion comes from the revision's flag; a deleted payload carries only the ID.
				companygrowergroup.Deleted = revision.Deleted;
				
	
				Revision dbRevision = revision.ToDatabaseRevision(cs1 .CompanyGrowerGroupID, companygrowergroup);
				
				companygrowergroup.Save(dbRevision);
	
				pr.Success = true;
			}
			catch (Exception ex)
			{
				// Any failure, including malformed JSON or a null payload, becomes an unsuccessful
				// result holding the exception text.
				pr.Success = false;
				pr.ErrorMessage = "Obj_CompanyGrowerGroup_V1_Factory.ProcessRevision Failed: " + ex.ToString();
			}
			return pr;
		}
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
		{
			var pr = new ProcessRevisionResult();
			try
			{
				var cs1 = JsonConvert.DeserializeObject<Obj_CompanyGrowerGroup_V1>(revision.ObjectData);
	
				// No stored copy is read on this path, so the written row holds exactly the
				// payload values once INSERT OR REPLACE runs.
				var companygrowergroup = new CompanyGrowerGroup_FastUpdate(); 
	
				companygrowergroup.CompanyGrowerGroupID = cs1 .CompanyGrowerGroupID;
				companygrowergroup.FileSyncDirectoryName = cs1 .FileSyncDirectoryName;
				companygrowergroup.CompanyID = cs1 .CompanyID;
				companygrowergroup.GrowerGroupName = cs1 .GrowerGroupName;

				companygrowergroup.Deleted = revision.Deleted;


				Revision_FastUpdate dbRevision = revision.ToDatabaseRevisionFast(cs1.CompanyGrowerGroupID, companygrowergroup.TableName );
				
				// Nothing is written here; the row is added before its revision so the pair sits
				// together in the list.
				FastUpdates.Add(companygrowergroup);
				FastUpdates.Add(dbRevision);
				
				pr.Success = true;
			}
			catch (Exception ex)
			{
				pr.Success = false;
				pr.ErrorMessage = "Obj_CompanyGrowerGroup_V1_Factory.ProcessRevision Failed: " + ex.ToString();
			}
			return pr;
		}
		
	}
}

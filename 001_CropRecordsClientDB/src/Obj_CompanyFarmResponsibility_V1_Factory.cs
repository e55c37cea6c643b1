/*
 * Applies a received CompanyFarmResponsibility revision, deserializing the JSON payload into
 * Obj_CompanyFarmResponsibility_V1 and taking Deleted from the revision. The direct overload loads
 * and saves a CompanyFarmResponsibility immediately. The fast overload queues a
 * CompanyFarmResponsibility_FastUpdate and its revision for FastInsert2.
 */
using System;
using System.Collections.Generic;

using CropRecordsClientDB;
using Newtonsoft.Json;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
	[CropRecordsPCL.SRDISingleton]
	internal class Obj_CompanyFarmResponsibility_V1_Factory
	{
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision
		                                                     , ClientDeviceUser clientDeviceUser
		                                                     )
		{
			ProcessRevisionResult result = new ProcessRevisionResult();

			try
			{
				var obj = JsonConvert.DeserializeObject<Obj_CompanyFarmResponsibility_V1>(revision.ObjectData);

				// The constructor loads any stored row; if none exists, the object is cleared but
				// keeps this id, so Save inserts it.
				var row = new CompanyFarmResponsibility(revision.DBInfo
												 , obj.CompanyFarmResponsibilityID
												 );

				row.CompanyFarmResponsibilityID = obj.CompanyFarmResponsibilityID;
				row.CompanyID = obj.CompanyID;
				row.FarmID = obj.FarmID;
				row.FarmContactID = obj.FarmContactID;
				row.Season = obj.Season;
				row.Responsibility = obj.Responsibility;
				// A deleted revision is stored through Save with deleted = 1, so listeners get an
				// Update or Create event rather than Destroy.
				row.Deleted = revision.Deleted;


				var dbrevision = revision.ToDatabaseRevision(obj.CompanyFarmResponsibilityID
															 , row
															 );

				// This overload saves without calling NewRevision.
				row.Save(dbrevision);

				result.Success = true;

			}
			catch(Exception ex)
			{
				result.Success = false;
				result.ErrorMessage = "Obj_CompanyFarmResponsibility_V1_Factory.ProcessRevision Failed: " + ex.ToString();
			}

			return result;



		}

		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision
														, ClientDeviceUser clientDeviceUser
														, ref List<IBaseRow_FastUpdate> FastUpdates
														)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();

			try
			{
				var obj = JsonConvert.DeserializeObject<Obj_CompanyFarmResponsibility_V1>(revision.ObjectData);

				// Nothing is read or written here; FastInsert2 later stores these values with
				// INSERT OR REPLACE.
				var updateRow = new CompanyFarmResponsibility_FastUpdate();

				updateRow.CompanyFarmResponsibilityID = obj.CompanyFarmResponsibilityID;
				updateRow.CompanyID = obj.CompanyID;
				updateRow.FarmID = obj.FarmID;
				updateRow.FarmContactID = obj.FarmContactID;
				updateRow.Season = obj.Season;
				updateRow.Responsibility = obj.Responsibility;
				updateRow.Deleted = revision.Deleted;


 				var dbrevision = revision.ToDatabaseRevisionFast(obj.CompanyFarmResponsibilityID,updateRow.TableName); 

				FastUpdates.Add(updateRow);
				FastUpdates.Add(dbrevision);

				result.Success = true;

			}
			catch(Exception ex)
			{
				result.Success = false;
				result.ErrorMessage = "Obj_CompanyFarmResponsibility_V1_Factory.ProcessRevision Failed: " + ex.ToString();
			}

			return result;



		}
	}
}

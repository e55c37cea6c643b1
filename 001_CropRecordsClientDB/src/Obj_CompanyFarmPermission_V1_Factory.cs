/*
 * Applies a received CompanyFarmPermission revision to the local database. The JSON payload is
 * deserialized into Obj_CompanyFarmPermission_V1 and copied field by field, with the deleted state
 * taken from the revision rather than the payload. One overload writes at once through
 * CompanyFarmPermission.Save, while the other only queues a CompanyFarmPermission_FastUpdate and
 * its revision for a later batch. Either overload reports failure through ProcessRevisionResult
 * instead of throwing.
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
	internal class Obj_CompanyFarmPermission_V1_Factory
	{
		/// <summary>
		/// Direct path: the row is constructed with the incoming id and every field is overwritten
		/// from the payload. The revision is then built from that row before both are passed to
		/// Save.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision
		                                                     , ClientDeviceUser clientDeviceUser
		                                                     )
		{
			ProcessRevisionResult result = new ProcessRevisionResult();

			try
			{
				var obj = JsonConvert.DeserializeObject<Obj_CompanyFarmPermission_V1>(revision.ObjectData);

				var row = new CompanyFarmPermission(revision.DBInfo
												 , obj.CompanyFarmPermissionID
												 );

				row.FarmID = obj.FarmID;
				row.CompanyFarmPermissionID = obj.CompanyFarmPermissionID;
				row.CompanyID = obj.CompanyID;
				row.IsConsultant = obj.IsConsultant;
				row.IsFarmer = obj.IsFarmer;
				row.IsHarvester = obj.IsHarvester;
				row.IsSprayOperator = obj.IsSprayOperator;
				row.IsVariableRateOperator = obj.IsVariableRateOperator;
				row.IsSeederOperator = obj.IsSeederOperator;
				row.IsSoilTestOperator = obj.IsSoilTestOperator;
				row.IsFieldOperator = obj.IsFieldOperator;
				row.IsFertilizerOperator = obj.IsFertilizerOperator;
				row.IsFieldScoutingOperator = obj.IsFieldScoutingOperator;
				row.WholeFarmPermission = obj.WholeFarmPermission;
				row.Active = obj.Active;
				row.Deleted = revision.Deleted;


				var dbrevision = revision.ToDatabaseRevision(obj.CompanyFarmPermissionID
															 , row
															 );

				row.Save(dbrevision);

				result.Success = true;

			}
			catch(Exception ex)
			{
				// Any exception, including one from a malformed payload, ends here, and the
				// message carries the full exception text.
				result.Success = false;
				result.ErrorMessage = "Obj_CompanyFarmPermission_V1_Factory.ProcessRevision Failed: " + ex.ToString();
			}

			return result;



		}

		/// <summary>
		/// Fast path: nothing touches the database here. The row and then its revision are appended
		/// to the caller's list for a later batch write.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision
														, ClientDeviceUser clientDeviceUser
														, ref List<IBaseRow_FastUpdate> FastUpdates
														)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();

			try
			{
				var obj = JsonConvert.DeserializeObject<Obj_CompanyFarmPermission_V1>(revision.ObjectData);

				var updateRow = new CompanyFarmPermission_FastUpdate();

				updateRow.FarmID = obj.FarmID;
				updateRow.CompanyFarmPermissionID = obj.CompanyFarmPermissionID;
				updateRow.CompanyID = obj.CompanyID;
				updateRow.IsConsultant = obj.IsConsultant;
				updateRow.IsFarmer = obj.IsFarmer;
				updateRow.IsHarvester = obj.IsHarvester;
				updateRow.IsSprayOperator = obj.IsSprayOperator;
				updateRow.IsVariableRateOperator = obj.IsVariableRateOperator;
				updateRow.IsSeederOperator = obj.IsSeederOperator;
				updateRow.IsSoilTestOperator = obj.IsSoilTestOperator;
				updateRow.IsFieldOperator = obj.IsFieldOperator;
				updateRow.IsFertilizerOperator = obj.IsFertilizerOperator;
				updateRow.IsFieldScoutingOperator = obj.IsFieldScoutingOperator;
				updateRow.WholeFarmPermission = obj.WholeFarmPermission;
				updateRow.Active = obj.Active;
				updateRow.Deleted = revision.Deleted;


 				// The revision is keyed by the row's table name rather than built from a loaded
 				// row.
 				var dbrevision = revision.ToDatabaseRevisionFast(obj.CompanyFarmPermissionID,updateRow.TableName); 

				FastUpdates.Add(updateRow);
				FastUpdates.Add(dbrevision);

				result.Success = true;

			}
			catch(Exception ex)
			{
				result.Success = false;
				result.ErrorMessage = "Obj_CompanyFarmPermission_V1_Factory.ProcessRevision Failed: " + ex.ToString();
			}

			return result;



		}
	}
}

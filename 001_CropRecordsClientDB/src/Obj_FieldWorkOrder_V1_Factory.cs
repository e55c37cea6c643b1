/*
 * Applies a received version 1 field work order payload on the client. Both ProcessRevision
 * overloads deserialize the JSON in revision.ObjectData into Obj_FieldWorkOrder_V1 and copy its
 * fields onto a row object. They also tag the three dates as UTC, parse Acres and take Deleted
 * from the revision. The first overload saves a FieldWorkOrder at once with a database revision.
 * The second builds a FieldWorkOrder_FastUpdate and queues it with a Revision_FastUpdate on the
 * caller's list. Errors never escape; they come back as Success false with the exception text.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
namespace CropRecordsClientDB
{
	[SRDISingleton]
	class Obj_FieldWorkOrder_V1_Factory
	{
		private ILogger<Obj_FieldWorkOrder_V1_Factory> logger;
		public Obj_FieldWorkOrder_V1_Factory(ILogger<Obj_FieldWorkOrder_V1_Factory> logger)
		{
			this.logger = logger;
		}
		/// <summary>
		/// Writes straight to the database; Obj_FieldWorkOrder_Factory calls the ref overload below
		/// instead.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();
			try
			{
				// Malformed or missing ObjectData throws here and ends in the catch, so nothing is
				// saved.
				Obj_FieldWorkOrder_V1 fieldworkorder_V1 = JsonConvert.DeserializeObject<Obj_FieldWorkOrder_V1>(revision.ObjectData);

				FieldWorkOrder fieldworkorder = new FieldWorkOrder(revision.DBInfo, fieldworkorder_V1.FieldWorkOrderID);
				fieldworkorder.ApprovedByConsultant = fieldworkorder_V1.ApprovedByConsultant;
				fieldworkorder.ApprovedByFarmer = fieldworkorder_V1.ApprovedByFarmer;
				fieldworkorder.CancelledByConsultant = fieldworkorder_V1.CancelledByConsultant;
				fieldworkorder.CancelledByFarmer = fieldworkorder_V1.CancelledByFarmer;
				fieldworkorder.Completed = fieldworkorder_V1.Completed;
				fieldworkorder.CompletedWithChanges = fieldworkorder_V1.CompletedWithChanges;
				fieldworkorder.CropPlantingID = fieldworkorder_V1.CropPlantingID;
				fieldworkorder.Description = fieldworkorder_V1.Description;
				fieldworkorder.Notes = fieldworkorder_V1.Notes;
				fieldworkorder.FarmContactID = fieldworkorder_V1.FarmContactID;
				// SpecifyKind only relabels the value: a stored 08:00 with unspecified kind stays
				// 08:00 and is marked UTC, with no shift for the local offset.
				fieldworkorder.WorkOrderDate = DateTime.SpecifyKind(fieldworkorder_V1.WorkOrderDate, DateTimeKind.Utc);
				fieldworkorder.FieldWorkOrderID = fieldworkorder_V1.FieldWorkOrderID;
				fieldworkorder.WindowStart = DateTime.SpecifyKind(fieldworkorder_V1.WindowStart, DateTimeKind.Utc);
				fieldworkorder.WindowEnd = DateTime.SpecifyKind(fieldworkorder_V1.WindowEnd, DateTimeKind.Utc);
				fieldworkorder.Window = fieldworkorder_V1.Window;
				fieldworkorder.IsFertilizerWorkOrder = fieldworkorder_V1.IsFertilizerWorkOrder;
				fieldworkorder.IsSeedWorkOrder = fieldworkorder_V1.IsSeedWorkOrder;
				fieldworkorder.IsFieldWorkWorkOrder = fieldworkorder_V1.IsFieldWorkWorkOrder;
				fieldworkorder.IsVariableRateWorkOrder = fieldworkorder_V1.IsVariableRateWorkOrder;
				fieldworkorder.IsSprayWorkOrder = fieldworkorder_V1.IsSprayWorkOrder;
				fieldworkorder.IsHarvestWorkOrder = fieldworkorder_V1.IsHarvestWorkOrder;
				fieldworkorder.IsSoilTestWorkOrder = fieldworkorder_V1.IsSoilTestWorkOrder;
				fieldworkorder.IsWeedObservationWorkOrder = fieldworkorder_V1.IsWeedObservationWorkOrder;
				fieldworkorder.FieldID = fieldworkorder_V1.FieldID;
				fieldworkorder.FieldRegionID = fieldworkorder_V1.FieldRegionID;

				double acres = 0.0;
				// TryParse sets acres to 0 when it fails, so a null, empty or non-numeric string
				// stores 0 acres instead of failing the revision.
				double.TryParse(fieldworkorder_V1.Acres, out acres);
				fieldworkorder.Acres = acres;
				// Deletion comes from the revision, not the payload, so a delete still reaches
				// Save as a row with Deleted set.
				fieldworkorder.Deleted = revision.Deleted;

				//Navigation properties - skip

				Revision databaseRevision = revision.ToDatabaseRevision(fieldworkorder_V1.FieldWorkOrderID, fieldworkorder);
				fieldworkorder.Save(databaseRevision);

				result.Success = true;
			}
			catch (Exception ex)
			{
				// This overload reports the failure only through the result and does not log it.
				result.Success = false;
				result.ErrorMessage = "Obj_FieldWorkOrder_V1_Factory.ProcessRevision Failed: " + ex.ToString();
			}
			return result;
		}

		/// <summary>
		/// Nothing is written here. On success the list gains the row and then its revision, two
		/// entries in that order, for the caller to apply later. Every step that can throw comes
		/// before the Add calls, so on failure the list is unchanged.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref System.Collections.Generic.List<IBaseRow_FastUpdate> FastUpdates)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();
			try
			{
				Obj_FieldWorkOrder_V1 fieldworkorder_V1 = JsonConvert.DeserializeObject<Obj_FieldWorkOrder_V1>(revision.ObjectData);

				// The fast-update row gets no database info; its ID is assigned from the payload
				// below.
				FieldWorkOrder_FastUpdate fieldworkorder = new FieldWorkOrder_FastUpdate();
				fieldworkorder.ApprovedByConsultant = fieldworkorder_V1.ApprovedByConsultant;
				fieldworkorder.ApprovedByFarmer = fieldworkorder_V1.ApprovedByFarmer;
				fieldworkorder.CancelledByConsultant = fieldworkorder_V1.CancelledByConsultant;
				fieldworkorder.CancelledByFarmer = fieldworkorder_V1.CancelledByFarmer;
				fieldworkorder.Completed = fieldworkorder_V1.Completed;
				fieldworkorder.CompletedWithChanges = fieldworkorder_V1.CompletedWithChanges;
				fieldworkorder.CropPlantingID = fieldworkorder_V1.CropPlantingID;
				fieldworkorder.Description = fieldworkorder_V1.Description;
				fieldworkorder.Notes = fieldworkorder_V1.Notes;
				fieldworkorder.FarmContactID = fieldworkorder_V1.FarmContactID;
				fieldworkorder.WorkOrderDate = DateTime.SpecifyKind(fieldworkorder_V1.WorkOrderDate, DateTimeKind.Utc);
				fieldworkorder.FieldWorkOrderID = fieldworkorder_V1.FieldWorkOrderID;
				fieldworkorder.WindowStart = DateTime.SpecifyKind(fieldworkorder_V1.WindowStart, DateTimeKind.Utc);
				fieldworkorder.WindowEnd = DateTime.SpecifyKind(fieldworkorder_V1.WindowEnd, DateTimeKind.Utc);
				fieldworkorder.Window = fieldworkorder_V1.Window;
				double acres = 0.0;
				double.TryParse(fieldworkorder_V1.Acres, out acres);
				fieldworkorder.Acres = acres;
				fieldworkorder.Deleted = revision.Deleted;

				
				// V1 carries no mapping, reporting, season or sub-type fields, so those are left
				// unset on the row.
				fieldworkorder.IsFertilizerWorkOrder = fieldworkorder_V1.IsFertilizerWorkOrder;
				fieldworkorder.IsSeedWorkOrder = fieldworkorder_V1.IsSeedWorkOrder;
				fieldworkorder.IsFieldWorkWorkOrder = fieldworkorder_V1.IsFieldWorkWorkOrder;
				fieldworkorder.IsVariableRateWorkOrder = fieldworkorder_V1.IsVariableRateWorkOrder;
				fieldworkorder.IsSprayWorkOrder = fieldworkorder_V1.IsSprayWorkOrder;
				fieldworkorder.IsHarvestWorkOrder = fieldworkorder_V1.IsHarvestWorkOrder;
				fieldworkorder.IsSoilTestWorkOrder = fieldworkorder_V1.IsSoilTestWorkOrder;
				fieldworkorder.IsWeedObservationWorkOrder = fieldworkorder_V1.IsWeedObservationWorkOrder;
				fieldworkorder.FieldID = fieldworkorder_V1.FieldID;
				fieldworkorder.FieldRegionID = fieldworkorder_V1.FieldRegionID;


				//Navigation properties - skip

				Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(fieldworkorder_V1.FieldWorkOrderID, fieldworkorder.TableName);

				FastUpdates.Add(fieldworkorder);
				FastUpdates.Add(databaseRevision);

				result.Success = true;
			}
			catch (Exception ex)
			{
				result.Success = false;
				result.ErrorMessage = "Obj_FieldWorkOrder_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                // Unlike the direct-save overload, this path also logs the exception.
                logger.LogError(ex.ToString());
			}
			return result;
		}

	}
}

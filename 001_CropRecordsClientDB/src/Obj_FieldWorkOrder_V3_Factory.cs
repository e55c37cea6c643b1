/*
 * Applies a received version 3 field work order payload. Each ProcessRevision overload
 * deserializes revision.ObjectData into Obj_FieldWorkOrder_V3. It copies every field the V2
 * factory copies plus CompanyID and WorkOrderSubTypeID1, marks the three dates as UTC, parses
 * Acres and takes Deleted from the revision. The two-argument overload saves a FieldWorkOrder
 * straight away. The ref overload, which Obj_FieldWorkOrder_Factory calls for version 3, queues a
 * FieldWorkOrder_FastUpdate and a Revision_FastUpdate on the caller's list. Failures are caught
 * and returned as Success false with the exception text.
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
	class Obj_FieldWorkOrder_V3_Factory
	{
		private ILogger<Obj_FieldWorkOrder_V3_Factory> logger;
		public Obj_FieldWorkOrder_V3_Factory(ILogger<Obj_FieldWorkOrder_V3_Factory> logger)
		{
			this.logger = logger;
		}
		/// <summary>
		/// Saves immediately through FieldWorkOrder.Save rather than queuing on a list.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();
			try
			{
				// Any deserialization error jumps to the catch before a row exists, so nothing is
				// written.
				Obj_FieldWorkOrder_V3 fieldworkorder_V3 = JsonConvert.DeserializeObject<Obj_FieldWorkOrder_V3>(revision.ObjectData);

				FieldWorkOrder fieldworkorder = new FieldWorkOrder(revision.DBInfo, fieldworkorder_V3.FieldWorkOrderID);
				fieldworkorder.ApprovedByConsultant = fieldworkorder_V3.ApprovedByConsultant;
				fieldworkorder.ApprovedByFarmer = fieldworkorder_V3.ApprovedByFarmer;
				fieldworkorder.CancelledByConsultant = fieldworkorder_V3.CancelledByConsultant;
				fieldworkorder.CancelledByFarmer = fieldworkorder_V3.CancelledByFarmer;
				fieldworkorder.Completed = fieldworkorder_V3.Completed;
				fieldworkorder.CompletedWithChanges = fieldworkorder_V3.CompletedWithChanges;
				fieldworkorder.CropPlantingID = fieldworkorder_V3.CropPlantingID;
				fieldworkorder.Description = fieldworkorder_V3.Description;
				fieldworkorder.Notes = fieldworkorder_V3.Notes;
				fieldworkorder.FarmContactID = fieldworkorder_V3.FarmContactID;
				// SpecifyKind changes only the kind, not the ticks, so an incoming 06:00 is stored
				// as 06:00 UTC.
				fieldworkorder.WorkOrderDate = DateTime.SpecifyKind(fieldworkorder_V3.WorkOrderDate, DateTimeKind.Utc);
				fieldworkorder.FieldWorkOrderID = fieldworkorder_V3.FieldWorkOrderID;
				fieldworkorder.WindowStart = DateTime.SpecifyKind(fieldworkorder_V3.WindowStart, DateTimeKind.Utc);
				fieldworkorder.WindowEnd = DateTime.SpecifyKind(fieldworkorder_V3.WindowEnd, DateTimeKind.Utc);
				fieldworkorder.Window = fieldworkorder_V3.Window;
				fieldworkorder.IsFertilizerWorkOrder = fieldworkorder_V3.IsFertilizerWorkOrder;
				fieldworkorder.IsSeedWorkOrder = fieldworkorder_V3.IsSeedWorkOrder;
				fieldworkorder.IsFieldWorkWorkOrder = fieldworkorder_V3.IsFieldWorkWorkOrder;
				fieldworkorder.IsVariableRateWorkOrder = fieldworkorder_V3.IsVariableRateWorkOrder;
				fieldworkorder.IsSprayWorkOrder = fieldworkorder_V3.IsSprayWorkOrder;
				fieldworkorder.IsHarvestWorkOrder = fieldworkorder_V3.IsHarvestWorkOrder;
				fieldworkorder.IsSoilTestWorkOrder = fieldworkorder_V3.IsSoilTestWorkOrder;
				fieldworkorder.IsWeedObservationWorkOrder = fieldworkorder_V3.IsWeedObservationWorkOrder;
				fieldworkorder.FieldID = fieldworkorder_V3.FieldID;
				fieldworkorder.FieldRegionID = fieldworkorder_V3.FieldRegionID;
				double acres = 0.0;
				// When parsing fails, TryParse sets acres to 0, so a blank or missing Acres saves
				// as 0 acres.
				double.TryParse(fieldworkorder_V3.Acres, out acres);
				fieldworkorder.Acres = acres;
				// Taken from the revision, so a deleted revision always produces a row flagged as
				// deleted.
				fieldworkorder.Deleted = revision.Deleted;

				fieldworkorder.IsMappingWorkOrder = fieldworkorder_V3.IsMappingWorkOrder;
				fieldworkorder.IsReportingWorkOrder = fieldworkorder_V3.IsReportingWorkOrder;
				fieldworkorder.Season = fieldworkorder_V3.Season;
				fieldworkorder.WorkOrderSubType = fieldworkorder_V3.WorkOrderSubType;


				// These two fields are the V3 additions; the V1 and V2 factories never set them.
				// IsSwatMapsWorkOrder and IsGroundTruthWorkOrder, which the V4 sync object
				// carries, are not read here.
				fieldworkorder.CompanyID = fieldworkorder_V3.CompanyID;
				fieldworkorder.WorkOrderSubTypeID1 = fieldworkorder_V3.WorkOrderSubTypeID1;

				//Navigation properties - skip

				Revision databaseRevision = revision.ToDatabaseRevision(fieldworkorder_V3.FieldWorkOrderID, fieldworkorder);
				fieldworkorder.Save(databaseRevision);

				result.Success = true;
			}
			catch (Exception ex)
			{
				// Only the result carries the error here; this overload writes no log entry.
				result.Success = false;
				result.ErrorMessage = "Obj_FieldWorkOrder_V3_Factory.ProcessRevision Failed: " + ex.ToString();
			}
			return result;
		}

		/// <summary>
		/// This is the path the dispatcher uses for version 3. It writes nothing itself, and on
		/// success leaves two new entries on FastUpdates: the row followed by its revision.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref System.Collections.Generic.List<IBaseRow_FastUpdate> FastUpdates)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();
			try
			{
				Obj_FieldWorkOrder_V3 fieldworkorder_V3 = JsonConvert.DeserializeObject<Obj_FieldWorkOrder_V3>(revision.ObjectData);

				// No database info is passed to the fast-update row; its identity comes from
				// FieldWorkOrderID, assigned from the payload.
				FieldWorkOrder_FastUpdate fieldworkorder = new FieldWorkOrder_FastUpdate();
				fieldworkorder.ApprovedByConsultant = fieldworkorder_V3.ApprovedByConsultant;
				fieldworkorder.ApprovedByFarmer = fieldworkorder_V3.ApprovedByFarmer;
				fieldworkorder.CancelledByConsultant = fieldworkorder_V3.CancelledByConsultant;
				fieldworkorder.CancelledByFarmer = fieldworkorder_V3.CancelledByFarmer;
				fieldworkorder.Completed = fieldworkorder_V3.Completed;
				fieldworkorder.CompletedWithChanges = fieldworkorder_V3.CompletedWithChanges;
				fieldworkorder.CropPlantingID = fieldworkorder_V3.CropPlantingID;
				fieldworkorder.Description = fieldworkorder_V3.Description;
				fieldworkorder.Notes = fieldworkorder_V3.Notes;
				fieldworkorder.FarmContactID = fieldworkorder_V3.FarmContactID;
				fieldworkorder.WorkOrderDate = DateTime.SpecifyKind(fieldworkorder_V3.WorkOrderDate, DateTimeKind.Utc);
				fieldworkorder.FieldWorkOrderID = fieldworkorder_V3.FieldWorkOrderID;
				fieldworkorder.WindowStart = DateTime.SpecifyKind(fieldworkorder_V3.WindowStart, DateTimeKind.Utc);
				fieldworkorder.WindowEnd = DateTime.SpecifyKind(fieldworkorder_V3.WindowEnd, DateTimeKind.Utc);
				fieldworkorder.Window = fieldworkorder_V3.Window;
				double acres = 0.0;
				// Same acres rule as the direct path: an unparsable string becomes 0.
				double.TryParse(fieldworkorder_V3.Acres, out acres);
				fieldworkorder.Acres = acres;
				fieldworkorder.Deleted = revision.Deleted;

				fieldworkorder.IsFertilizerWorkOrder = fieldworkorder_V3.IsFertilizerWorkOrder;
				fieldworkorder.IsSeedWorkOrder = fieldworkorder_V3.IsSeedWorkOrder;
				fieldworkorder.IsFieldWorkWorkOrder = fieldworkorder_V3.IsFieldWorkWorkOrder;
				fieldworkorder.IsVariableRateWorkOrder = fieldworkorder_V3.IsVariableRateWorkOrder;
				fieldworkorder.IsSprayWorkOrder = fieldworkorder_V3.IsSprayWorkOrder;
				fieldworkorder.IsHarvestWorkOrder = fieldworkorder_V3.IsHarvestWorkOrder;
				fieldworkorder.IsSoilTestWorkOrder = fieldworkorder_V3.IsSoilTestWorkOrder;
				fieldworkorder.IsWeedObservationWorkOrder = fieldworkorder_V3.IsWeedObservationWorkOrder;
				fieldworkorder.FieldID = fieldworkorder_V3.FieldID;
				fieldworkorder.FieldRegionID = fieldworkorder_V3.FieldRegionID;

				fieldworkorder.IsMappingWorkOrder = fieldworkorder_V3.IsMappingWorkOrder;
				fieldworkorder.IsReportingWorkOrder = fieldworkorder_V3.IsReportingWorkOrder;
				fieldworkorder.Season = fieldworkorder_V3.Season;
				fieldworkorder.WorkOrderSubType = fieldworkorder_V3.WorkOrderSubType;


				// The V3 fields are set on the fast row as well, keeping both paths in step.
				fieldworkorder.CompanyID = fieldworkorder_V3.CompanyID;
				fieldworkorder.WorkOrderSubTypeID1 = fieldworkorder_V3.WorkOrderSubTypeID1;


				//Navigation properties - skip

				Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(fieldworkorder_V3.FieldWorkOrderID, fieldworkorder.TableName);

				// All throwing steps come before these Adds, so a failed revision leaves the list
				// untouched.
				FastUpdates.Add(fieldworkorder);
				FastUpdates.Add(databaseRevision);

				result.Success = true;
			}
			catch (Exception ex)
			{
				result.Success = false;
				result.ErrorMessage = "Obj_FieldWorkOrder_V3_Factory.ProcessRevision Failed: " + ex.ToString();
				// The exception is logged and also returned in ErrorMessage.
				logger.LogError(ex.ToString());
			}
			return result;
		}
	}
}

/*
 * Applies a received version 2 field work order payload, following the same two paths as the V1
 * factory. The JSON in revision.ObjectData is deserialized into Obj_FieldWorkOrder_V2 and copied
 * field by field onto a row object. The three dates are tagged as UTC, Acres is parsed from text
 * and Deleted is taken from the revision. One overload saves a FieldWorkOrder immediately; the
 * other appends a FieldWorkOrder_FastUpdate and a Revision_FastUpdate to the caller's list.
 * Compared with V1, the payload adds mapping and reporting flags, season and work order sub-type.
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
	class Obj_FieldWorkOrder_V2_Factory
	{
		private ILogger<Obj_FieldWorkOrder_V2_Factory> logger;
		public Obj_FieldWorkOrder_V2_Factory(ILogger<Obj_FieldWorkOrder_V2_Factory> logger)
		{
			this.logger = logger;
		}
		/// <summary>
		/// Direct-save overload; the dispatcher in Obj_FieldWorkOrder_Factory uses the ref overload
		/// below.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();
			try
			{
				// A parse error here skips every later step, so no partial row is saved.
				Obj_FieldWorkOrder_V2 fieldworkorder_V2 = JsonConvert.DeserializeObject<Obj_FieldWorkOrder_V2>(revision.ObjectData);

				// The row is constructed with the revision's database info and the payload ID, and
				// the ID is assigned again below from the same value.
				FieldWorkOrder fieldworkorder = new FieldWorkOrder(revision.DBInfo, fieldworkorder_V2.FieldWorkOrderID);
				fieldworkorder.ApprovedByConsultant = fieldworkorder_V2.ApprovedByConsultant;
				fieldworkorder.ApprovedByFarmer = fieldworkorder_V2.ApprovedByFarmer;
				fieldworkorder.CancelledByConsultant = fieldworkorder_V2.CancelledByConsultant;
				fieldworkorder.CancelledByFarmer = fieldworkorder_V2.CancelledByFarmer;
				fieldworkorder.Completed = fieldworkorder_V2.Completed;
				fieldworkorder.CompletedWithChanges = fieldworkorder_V2.CompletedWithChanges;
				fieldworkorder.CropPlantingID = fieldworkorder_V2.CropPlantingID;
				fieldworkorder.Description = fieldworkorder_V2.Description;
				fieldworkorder.Notes = fieldworkorder_V2.Notes;
				fieldworkorder.FarmContactID = fieldworkorder_V2.FarmContactID;
				// The date's clock value is kept and only its kind becomes UTC, so 14:30 stays
				// 14:30.
				fieldworkorder.WorkOrderDate = DateTime.SpecifyKind(fieldworkorder_V2.WorkOrderDate, DateTimeKind.Utc);
				fieldworkorder.FieldWorkOrderID = fieldworkorder_V2.FieldWorkOrderID;
				fieldworkorder.WindowStart = DateTime.SpecifyKind(fieldworkorder_V2.WindowStart, DateTimeKind.Utc);
				fieldworkorder.WindowEnd = DateTime.SpecifyKind(fieldworkorder_V2.WindowEnd, DateTimeKind.Utc);
				fieldworkorder.Window = fieldworkorder_V2.Window;
				fieldworkorder.IsFertilizerWorkOrder = fieldworkorder_V2.IsFertilizerWorkOrder;
				fieldworkorder.IsSeedWorkOrder = fieldworkorder_V2.IsSeedWorkOrder;
				fieldworkorder.IsFieldWorkWorkOrder = fieldworkorder_V2.IsFieldWorkWorkOrder;
				fieldworkorder.IsVariableRateWorkOrder = fieldworkorder_V2.IsVariableRateWorkOrder;
				fieldworkorder.IsSprayWorkOrder = fieldworkorder_V2.IsSprayWorkOrder;
				fieldworkorder.IsHarvestWorkOrder = fieldworkorder_V2.IsHarvestWorkOrder;
				fieldworkorder.IsSoilTestWorkOrder = fieldworkorder_V2.IsSoilTestWorkOrder;
				fieldworkorder.IsWeedObservationWorkOrder = fieldworkorder_V2.IsWeedObservationWorkOrder;
				fieldworkorder.FieldID = fieldworkorder_V2.FieldID;
				fieldworkorder.FieldRegionID = fieldworkorder_V2.FieldRegionID;
				double acres = 0.0;
				// On a failed parse, TryParse writes 0 into acres, so an unreadable Acres string
				// becomes 0 rather than an error.
				double.TryParse(fieldworkorder_V2.Acres, out acres);
				fieldworkorder.Acres = acres;
				// Deleted follows the revision flag, whatever the payload holds.
				fieldworkorder.Deleted = revision.Deleted;

				// These four fields are the V2 additions; the V1 factory leaves them unset.
				fieldworkorder.IsMappingWorkOrder = fieldworkorder_V2.IsMappingWorkOrder;
				fieldworkorder.IsReportingWorkOrder = fieldworkorder_V2.IsReportingWorkOrder;
				fieldworkorder.Season = fieldworkorder_V2.Season;
				fieldworkorder.WorkOrderSubType = fieldworkorder_V2.WorkOrderSubType;

				//Navigation properties - skip

				Revision databaseRevision = revision.ToDatabaseRevision(fieldworkorder_V2.FieldWorkOrderID, fieldworkorder);
				// Save receives the database revision built from this row on the line above, so
				// that revision must exist first.
				fieldworkorder.Save(databaseRevision);

				result.Success = true;
			}
			catch (Exception ex)
			{
				result.Success = false;
				// The message names this factory and carries the full exception text; no log entry
				// is written on this path.
				result.ErrorMessage = "Obj_FieldWorkOrder_V2_Factory.ProcessRevision Failed: " + ex.ToString();
			}
			return result;
		}

		/// <summary>
		/// Queues work instead of saving. Success adds the row and then its revision to
		/// FastUpdates. A failure leaves the list as it was, because every step that can throw runs
		/// before the two Add calls.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref System.Collections.Generic.List<IBaseRow_FastUpdate> FastUpdates)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();
			try
			{
				Obj_FieldWorkOrder_V2 fieldworkorder_V2 = JsonConvert.DeserializeObject<Obj_FieldWorkOrder_V2>(revision.ObjectData);

				// FastUpdate rows take no constructor arguments; FieldWorkOrderID is copied from
				// the payload a few lines down.
				FieldWorkOrder_FastUpdate fieldworkorder = new FieldWorkOrder_FastUpdate();
				fieldworkorder.ApprovedByConsultant = fieldworkorder_V2.ApprovedByConsultant;
				fieldworkorder.ApprovedByFarmer = fieldworkorder_V2.ApprovedByFarmer;
				fieldworkorder.CancelledByConsultant = fieldworkorder_V2.CancelledByConsultant;
				fieldworkorder.CancelledByFarmer = fieldworkorder_V2.CancelledByFarmer;
				fieldworkorder.Completed = fieldworkorder_V2.Completed;
				fieldworkorder.CompletedWithChanges = fieldworkorder_V2.CompletedWithChanges;
				fieldworkorder.CropPlantingID = fieldworkorder_V2.CropPlantingID;
				fieldworkorder.Description = fieldworkorder_V2.Description;
				fieldworkorder.Notes = fieldworkorder_V2.Notes;
				fieldworkorder.FarmContactID = fieldworkorder_V2.FarmContactID;
				fieldworkorder.WorkOrderDate = DateTime.SpecifyKind(fieldworkorder_V2.WorkOrderDate, DateTimeKind.Utc);
				fieldworkorder.FieldWorkOrderID = fieldworkorder_V2.FieldWorkOrderID;
				fieldworkorder.WindowStart = DateTime.SpecifyKind(fieldworkorder_V2.WindowStart, DateTimeKind.Utc);
				fieldworkorder.WindowEnd = DateTime.SpecifyKind(fieldworkorder_V2.WindowEnd, DateTimeKind.Utc);
				fieldworkorder.Window = fieldworkorder_V2.Window;
				double acres = 0.0;
				double.TryParse(fieldworkorder_V2.Acres, out acres);
				fieldworkorder.Acres = acres;
				fieldworkorder.Deleted = revision.Deleted;

				fieldworkorder.IsFertilizerWorkOrder = fieldworkorder_V2.IsFertilizerWorkOrder;
				fieldworkorder.IsSeedWorkOrder = fieldworkorder_V2.IsSeedWorkOrder;
				fieldworkorder.IsFieldWorkWorkOrder = fieldworkorder_V2.IsFieldWorkWorkOrder;
				fieldworkorder.IsVariableRateWorkOrder = fieldworkorder_V2.IsVariableRateWorkOrder;
				fieldworkorder.IsSprayWorkOrder = fieldworkorder_V2.IsSprayWorkOrder;
				fieldworkorder.IsHarvestWorkOrder = fieldworkorder_V2.IsHarvestWorkOrder;
				fieldworkorder.IsSoilTestWorkOrder = fieldworkorder_V2.IsSoilTestWorkOrder;
				fieldworkorder.IsWeedObservationWorkOrder = fieldworkorder_V2.IsWeedObservationWorkOrder;
				fieldworkorder.FieldID = fieldworkorder_V2.FieldID;
				fieldworkorder.FieldRegionID = fieldworkorder_V2.FieldRegionID;

				// The V2-only fields are copied here too, so the fast path and the direct path
				// fill the same columns.
				fieldworkorder.IsMappingWorkOrder = fieldworkorder_V2.IsMappingWorkOrder;
				fieldworkorder.IsReportingWorkOrder = fieldworkorder_V2.IsReportingWorkOrder;
				fieldworkorder.Season = fieldworkorder_V2.Season;
				fieldworkorder.WorkOrderSubType = fieldworkorder_V2.WorkOrderSubType;


				//Navigation properties - skip

				Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(fieldworkorder_V2.FieldWorkOrderID, fieldworkorder.TableName);

				// The row goes in before its revision, and the caller receives both through the
				// same list reference.
				FastUpdates.Add(fieldworkorder);
				FastUpdates.Add(databaseRevision);

				result.Success = true;
			}
			catch (Exception ex)
			{
				result.Success = false;
				result.ErrorMessage = "Obj_FieldWorkOrder_V2_Factory.ProcessRevision Failed: " + ex.ToString();
				// The fast path logs the exception as well as returning it.
				logger.LogError(ex.ToString());
			}
			return result;
		}

	}
}

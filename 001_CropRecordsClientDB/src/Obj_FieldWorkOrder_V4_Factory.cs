/*
 * Applies a received version 4 field work order revision along two paths: one loads and saves a
 * FieldWorkOrder immediately, the other fills a FieldWorkOrder_FastUpdate and queues it with its
 * revision for a later batch write. Both parse revision.ObjectData as JSON into
 * Obj_FieldWorkOrder_V4, copy the same set of fields, mark the three date values as UTC and turn
 * the Acres text into a number. Deleted comes from the revision, not from the payload. Either path
 * reports failure as a ProcessRevisionResult with Success false; only the batching path also logs
 * the exception.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using CropRecordsPCL.Sync;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using System.Diagnostics;
using System.Globalization;
using CropRecordsPCL.Models;
using CropRecordsClientDB_Standard;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    class Obj_FieldWorkOrder_V4_Factory
    {
        /// <summary>
        /// Supplied through the constructor and used only when the batching path fails.
        /// </summary>
        ILogger<Obj_FieldWorkOrder_V4_Factory> _logger;
        public Obj_FieldWorkOrder_V4_Factory(ILogger<Obj_FieldWorkOrder_V4_Factory> logger)
        {
            _logger = logger;
        }

        #region Process Revision
        /// <summary>
        /// Writes straight to the database through FieldWorkOrder.Save, one revision per call.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_FieldWorkOrder_V4 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_FieldWorkOrder_V4>(revision.ObjectData);

                // Built with the received ID; FieldWorkOrderID is assigned again further down from
                // the same value.
                FieldWorkOrder fieldWorkOrder = new FieldWorkOrder(revision.DBInfo, obj.FieldWorkOrderID);

                fieldWorkOrder.ApprovedByConsultant = obj.ApprovedByConsultant;
                fieldWorkOrder.ApprovedByFarmer = obj.ApprovedByFarmer;
                fieldWorkOrder.CancelledByConsultant = obj.CancelledByConsultant;
                fieldWorkOrder.CancelledByFarmer = obj.CancelledByFarmer;
                fieldWorkOrder.Completed = obj.Completed;
                fieldWorkOrder.CompletedWithChanges = obj.CompletedWithChanges;
                fieldWorkOrder.CropPlantingID = obj.CropPlantingID;
                fieldWorkOrder.Description = obj.Description;
                fieldWorkOrder.Notes = obj.Notes;
                fieldWorkOrder.FarmContactID = obj.FarmContactID;
                // SpecifyKind only relabels the value as UTC and does not shift the clock: 08:00
                // stays 08:00. Whatever kind the JSON reader produced, the stored value is treated
                // as UTC.
                fieldWorkOrder.WorkOrderDate = DateTime.SpecifyKind(obj.WorkOrderDate, DateTimeKind.Utc);
                fieldWorkOrder.FieldWorkOrderID = obj.FieldWorkOrderID;
                fieldWorkOrder.WindowStart = DateTime.SpecifyKind(obj.WindowStart, DateTimeKind.Utc);
                fieldWorkOrder.WindowEnd = DateTime.SpecifyKind(obj.WindowEnd, DateTimeKind.Utc);
                fieldWorkOrder.Window = obj.Window;
                fieldWorkOrder.IsFertilizerWorkOrder = obj.IsFertilizerWorkOrder;
                fieldWorkOrder.IsSeedWorkOrder = obj.IsSeedWorkOrder;
                fieldWorkOrder.IsFieldWorkWorkOrder = obj.IsFieldWorkWorkOrder;
                fieldWorkOrder.IsVariableRateWorkOrder = obj.IsVariableRateWorkOrder;
                fieldWorkOrder.IsSprayWorkOrder = obj.IsSprayWorkOrder;
                fieldWorkOrder.IsHarvestWorkOrder = obj.IsHarvestWorkOrder;
                fieldWorkOrder.IsSoilTestWorkOrder = obj.IsSoilTestWorkOrder;
                fieldWorkOrder.IsWeedObservationWorkOrder = obj.IsWeedObservationWorkOrder;
                fieldWorkOrder.FieldID = obj.FieldID;
                fieldWorkOrder.FieldRegionID = obj.FieldRegionID;

                // TryParse sets acres to 0 when the text can't be read, so a null, empty or
                // non-numeric Acres is saved as 0 instead of failing the revision. AllowThousands
                // lets "1,250.5" read as 1250.5.
                double acres = 0;
                // Parsing uses the invariant culture, so "12.5" reads the same on every device.
                double.TryParse(obj.Acres, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out acres);
                fieldWorkOrder.Acres = acres;
                // Deleted follows the revision regardless of the payload.
                fieldWorkOrder.Deleted = revision.Deleted;
                fieldWorkOrder.IsMappingWorkOrder = obj.IsMappingWorkOrder;
                fieldWorkOrder.IsReportingWorkOrder = obj.IsReportingWorkOrder;
                fieldWorkOrder.Season = obj.Season;
                fieldWorkOrder.WorkOrderSubType = obj.WorkOrderSubType;
                fieldWorkOrder.CompanyID = obj.CompanyID;
                fieldWorkOrder.WorkOrderSubTypeID1 = obj.WorkOrderSubTypeID1;
                fieldWorkOrder.IsSwatMapsWorkOrder = obj.IsSwatMapsWorkOrder;
                fieldWorkOrder.IsGroundTruthWorkOrder = obj.IsGroundTruthWorkOrder;

                // The revision record is built from the fully populated order, so it must come
                // after all the assignments above.
                Revision existingRevision = revision.ToDatabaseRevision(obj.FieldWorkOrderID, fieldWorkOrder);

                fieldWorkOrder.Save(existingRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {

                result.Success = false;
                // This path does not log; the exception text is only returned in the message.
                result.ErrorMessage = "Obj_FieldWorkOrder_V4_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Nothing touches the database here; the order and its revision are appended to
        /// FastUpdates. The caller's list must exist, otherwise the Add calls throw and the result
        /// reports failure.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_FieldWorkOrder_V4 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_FieldWorkOrder_V4>(revision.ObjectData);

                // Fields are set in a different order than on the direct path, but the same set is
                // copied; a field added to one path has to be added to the other to keep them in
                // step.
                FieldWorkOrder_FastUpdate fieldWorkOrder = new FieldWorkOrder_FastUpdate();

                fieldWorkOrder.ApprovedByConsultant = obj.ApprovedByConsultant;
                fieldWorkOrder.ApprovedByFarmer = obj.ApprovedByFarmer;
                fieldWorkOrder.CancelledByConsultant = obj.CancelledByConsultant;
                fieldWorkOrder.CancelledByFarmer = obj.CancelledByFarmer;
                fieldWorkOrder.Completed = obj.Completed;
                fieldWorkOrder.CompletedWithChanges = obj.CompletedWithChanges;
                fieldWorkOrder.CropPlantingID = obj.CropPlantingID;
                fieldWorkOrder.Description = obj.Description;
                fieldWorkOrder.Notes = obj.Notes;
                fieldWorkOrder.FarmContactID = obj.FarmContactID;
                fieldWorkOrder.WorkOrderDate = DateTime.SpecifyKind(obj.WorkOrderDate, DateTimeKind.Utc);
                fieldWorkOrder.FieldWorkOrderID = obj.FieldWorkOrderID;
                fieldWorkOrder.WindowStart = DateTime.SpecifyKind(obj.WindowStart, DateTimeKind.Utc);
                fieldWorkOrder.WindowEnd = DateTime.SpecifyKind(obj.WindowEnd, DateTimeKind.Utc);
                fieldWorkOrder.Window = obj.Window;

                double acres = 0;
                // Same invariant-culture parse as the direct path, giving 0 when the text can't be
                // read.
                double.TryParse(obj.Acres, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out acres);
                fieldWorkOrder.Acres = acres;
                fieldWorkOrder.Deleted = revision.Deleted;
                fieldWorkOrder.IsFertilizerWorkOrder = obj.IsFertilizerWorkOrder;
                fieldWorkOrder.IsSeedWorkOrder = obj.IsSeedWorkOrder;
                fieldWorkOrder.IsFieldWorkWorkOrder = obj.IsFieldWorkWorkOrder;
                fieldWorkOrder.IsVariableRateWorkOrder = obj.IsVariableRateWorkOrder;
                fieldWorkOrder.IsSprayWorkOrder = obj.IsSprayWorkOrder;
                fieldWorkOrder.IsHarvestWorkOrder = obj.IsHarvestWorkOrder;
                fieldWorkOrder.IsSoilTestWorkOrder = obj.IsSoilTestWorkOrder;
                fieldWorkOrder.IsWeedObservationWorkOrder = obj.IsWeedObservationWorkOrder;
                fieldWorkOrder.FieldID = obj.FieldID;
                fieldWorkOrder.FieldRegionID = obj.FieldRegionID;
                fieldWorkOrder.IsMappingWorkOrder = obj.IsMappingWorkOrder;
                fieldWorkOrder.IsReportingWorkOrder = obj.IsReportingWorkOrder;
                fieldWorkOrder.Season = obj.Season;
                fieldWorkOrder.WorkOrderSubType = obj.WorkOrderSubType;
                fieldWorkOrder.CompanyID = obj.CompanyID;
                fieldWorkOrder.WorkOrderSubTypeID1 = obj.WorkOrderSubTypeID1;
                fieldWorkOrder.IsSwatMapsWorkOrder = obj.IsSwatMapsWorkOrder;
                fieldWorkOrder.IsGroundTruthWorkOrder = obj.IsGroundTruthWorkOrder;
                

                // Only the ID and the table name go into the fast revision, not the order's field
                // values.
                Revision_FastUpdate existingRevision = revision.ToDatabaseRevisionFast(obj.FieldWorkOrderID, fieldWorkOrder.TableName);

                // The order is queued before its revision, so the batch list holds them in that
                // order.
                FastUpdates.Add(fieldWorkOrder);
                FastUpdates.Add(existingRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {

                result.Success = false;
                result.ErrorMessage = "Obj_FieldWorkOrder_V4_Factory.ProcessRevision Failed: " + ex.ToString();

                // Besides returning the failed result, this path logs the full exception text.
                _logger.LogError(ex.ToString());
            }
            return result;
        }
    }
}

/*
 * Turns one received version 1 equipment maintenance revision into a queued row and revision
 * record. The JSON in ObjectData is deserialized and copied field by field onto a new
 * EquipmentMaintenance_FastUpdate. Both objects are then appended to the caller's FastUpdates list
 * for a later batched write. The class is static, so callers invoke ProcessRevision directly with
 * no instance. Exceptions, including a null result from deserializing, are caught and returned as
 * a failed result carrying the exception text.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Applies received version 1 "equipmentmaintenance" revisions in the batched path: the row and its revision record are queued in FastUpdates, nothing is written here. A deleted revision carries only the id.
    /// </summary>
    internal static class Obj_EquipmentMaintenance_V1_Factory
    {
        internal static ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();
            try
            {
                var syncObject = JsonConvert.DeserializeObject<Obj_EquipmentMaintenance_V1>(revision.ObjectData);
                // A fresh, unloaded row, so on a delete every field except the id and Deleted
                // keeps its starting value.
                var row = new EquipmentMaintenance_FastUpdate();
                row.EquipmentMaintenanceID = syncObject.EquipmentMaintenanceID;
                if (!revision.Deleted)
                {
                    row.EquipmentID = syncObject.EquipmentID;
                    row.MaintenanceType = syncObject.MaintenanceType;
                    // SpecifyKind only relabels the value as UTC and leaves its ticks unchanged,
                    // so a value reading 12:00 still reads 12:00, now marked Utc.
                    row.DateFrom = DateTime.SpecifyKind(syncObject.DateFrom, DateTimeKind.Utc);
                    row.DateTo = DateTime.SpecifyKind(syncObject.DateTo, DateTimeKind.Utc);
                    row.Description = syncObject.Description;
                    row.Notes = syncObject.Notes;
                    row.Cost = syncObject.Cost;
                    row.PerformedBy = syncObject.PerformedBy;
                    row.FarmContactID = syncObject.FarmContactID;
                    row.Cost2 = syncObject.Cost2;
                    row.Cost3 = syncObject.Cost3;
                    row.Vendor = syncObject.Vendor;
                    row.EquipmentWorkOrderID = syncObject.EquipmentWorkOrderID;
                    row.Tax1 = syncObject.Tax1;
                    row.Tax2 = syncObject.Tax2;
                    row.PartsCost = syncObject.PartsCost;
                    row.LabourCost = syncObject.LabourCost;
                }
                row.Deleted = revision.Deleted;

                // The row is queued before its revision record, so a throw while building the
                // record leaves the row in FastUpdates with a failed result.
                FastUpdates.Add(row);
                FastUpdates.Add(revision.ToDatabaseRevisionFast(syncObject.EquipmentMaintenanceID, row.TableName));
                result.Success = true;
            }
            catch (Exception e)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_EquipmentMaintenance_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return result;
        }
    }
}

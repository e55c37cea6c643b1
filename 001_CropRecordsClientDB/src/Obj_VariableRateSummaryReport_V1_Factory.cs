/*
 * Converts a synced version-1 variable rate summary report revision into a local report row. Both
 * entry points deserialize revision.ObjectData, copy every report property plus the deleted flag,
 * and mark the report date as UTC. One entry point saves through the report row at once; the other
 * queues the row and a fast revision record on a shared list. Failures come back as an
 * unsuccessful ProcessRevisionResult rather than as an exception.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using Newtonsoft.Json;

using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_VariableRateSummaryReport_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                Obj_VariableRateSummaryReport_V1 obj = JsonConvert.DeserializeObject<Obj_VariableRateSummaryReport_V1>(revision.ObjectData);

                // Create object from revision
                VariableRateSummaryReport item = new VariableRateSummaryReport(revision.DBInfo, obj.VariableRateSummaryReportID);
                // The constructor has already tried to load this ID. An existing row is therefore
                // found and later updated, while an unknown ID leaves a cleared object carrying
                // that ID, which Save then inserts.
                item.VariableRateSummaryReportID = obj.VariableRateSummaryReportID;// ####BASE
                item.FarmContactID = obj.FarmContactID;// ####OBJECT
                item.ReportDataJSON = obj.ReportDataJSON;// ####OBJECT
                item.Description = obj.Description;// ####OBJECT
                item.ReportDataVersion = obj.ReportDataVersion;// ####OBJECT
                item.FarmID = obj.FarmID;// ####OBJECT
                // SpecifyKind only relabels the value as UTC without shifting its ticks, so a
                // deserialized 08:00 stays 08:00; the row later stores those ticks.
                item.ReportDate = DateTime.SpecifyKind(obj.ReportDate, DateTimeKind.Utc);// ####OBJECT
                // Unlike the field factory, every property is copied even when the revision is a
                // deletion.
                item.Deleted = revision.Deleted;
                // ####PROPS#### //

                Revision databaseRevision = revision.ToDatabaseRevision(obj.VariableRateSummaryReportID, item);
                // Save(Revision) saves with AddRevision false, so no new local revision is created
                // for data that already arrived as a revision.
                item.Save(databaseRevision);

                result.Success = true;
                return result;

            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_VariableRateSummaryReport_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                return result;
            }
        }

        /// <summary>
        /// Batch variant. It uses the same property mapping but targets a
        /// VariableRateSummaryReport_FastUpdate, and it does not touch the database here.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                Obj_VariableRateSummaryReport_V1 obj = JsonConvert.DeserializeObject<Obj_VariableRateSummaryReport_V1>(revision.ObjectData);

                // Create object from revision
                VariableRateSummaryReport_FastUpdate item = new VariableRateSummaryReport_FastUpdate();
                item.VariableRateSummaryReportID = obj.VariableRateSummaryReportID;// ####BASE
                item.FarmContactID = obj.FarmContactID;// ####OBJECT
                item.ReportDataJSON = obj.ReportDataJSON;// ####OBJECT
                item.Description = obj.Description;// ####OBJECT
                item.ReportDataVersion = obj.ReportDataVersion;// ####OBJECT
                item.FarmID = obj.FarmID;// ####OBJECT
                item.ReportDate = DateTime.SpecifyKind(obj.ReportDate, DateTimeKind.Utc);// ####OBJECT
                item.Deleted = revision.Deleted;
                // ####FASTPROPS#### //

                Revision_FastUpdate revision_FastUpdate = revision.ToDatabaseRevisionFast(obj.VariableRateSummaryReportID, item.TableName);

                // The row is queued before its revision record. Any exception earlier in the try
                // leaves the list unchanged.
                FastUpdates.Add(item);
                FastUpdates.Add(revision_FastUpdate);

                result.Success = true;
                return result;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_VariableRateSummaryReport_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                return result;
            }
        }
    }
}

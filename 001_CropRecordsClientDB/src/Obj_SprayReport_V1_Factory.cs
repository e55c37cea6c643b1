/*
 * Builds a SprayReport_FastUpdate row from one version 1 spray report revision, covering its
 * report paths, statuses and dates. It queues that row and its revision record in the caller's
 * list. All three report dates are marked UTC without shifting their values, and any exception is
 * returned in a failed ProcessRevisionResult.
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
    /// Applies received version 1 "sprayreport" revisions in the batched path: the row and its revision record are queued in FastUpdates, nothing is written here. A deleted revision carries only the id.
    /// </summary>
    [SRDISingleton]
    internal class Obj_SprayReport_V1_Factory
    {
        /// <summary>
        /// Success is true once the row and its revision record are appended. A caught exception
        /// gives Success false with the factory name and exception text.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();
            try
            {
                var syncObject = JsonConvert.DeserializeObject<Obj_SprayReport_V1>(revision.ObjectData);
                var row = new SprayReport_FastUpdate();
                row.SprayReportID = syncObject.SprayReportID;
                // For a deletion, dates, paths and statuses are not copied and keep the row type's
                // defaults.
                if (!revision.Deleted)
                {
                    // SpecifyKind changes only the Kind label. For example, 09:30 Unspecified
                    // becomes 09:30 Utc, with no time-zone conversion.
                    row.SprayReportDate = DateTime.SpecifyKind(syncObject.SprayReportDate, DateTimeKind.Utc);
                    row.FarmID = syncObject.FarmID;
                    row.Issued = syncObject.Issued;
                    row.SprayReportPath = syncObject.SprayReportPath;
                    row.SprayReportStatus = syncObject.SprayReportStatus;
                    row.Description = syncObject.Description;
                    row.HerbicideUsedReportPath = syncObject.HerbicideUsedReportPath;
                    row.HerbicideUsedReportStatus = syncObject.HerbicideUsedReportStatus;
                    row.HerbicideUsedReportDate = DateTime.SpecifyKind(syncObject.HerbicideUsedReportDate, DateTimeKind.Utc);
                    row.HerbicideSummaryReportPath = syncObject.HerbicideSummaryReportPath;
                    row.HerbicideSummaryReportStatus = syncObject.HerbicideSummaryReportStatus;
                    // Each report date is handled the same way: the kind is re-labelled to UTC and
                    // the ticks are left untouched.
                    row.HerbicideSummaryReportDate = DateTime.SpecifyKind(syncObject.HerbicideSummaryReportDate, DateTimeKind.Utc);
                    row.CreatedByFarmContactID = syncObject.CreatedByFarmContactID;
                }
                row.Deleted = revision.Deleted;

                // The row is queued before its revision record is built. An exception on the next
                // line leaves the row queued under a failed result.
                FastUpdates.Add(row);
                // The revision record is keyed by SprayReportID and the row's table name, tying it
                // to the row above.
                FastUpdates.Add(revision.ToDatabaseRevisionFast(syncObject.SprayReportID, row.TableName));
                result.Success = true;
            }
            catch (Exception e)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_SprayReport_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return result;
        }
    }
}

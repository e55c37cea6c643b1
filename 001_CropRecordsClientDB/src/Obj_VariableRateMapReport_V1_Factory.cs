/*
 * Builds a VariableRateMapReport_FastUpdate row from one version 1 map report revision and queues
 * it, followed by its revision record, in the caller's list. The report payload arrives as a
 * version number plus JSON text and is copied unchanged. Any exception is returned in a failed
 * ProcessRevisionResult instead of being thrown.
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
    /// Applies received version 1 "variableratemapreport" revisions in the batched path: the row and its revision record are queued in FastUpdates, nothing is written here. A deleted revision carries only the id.
    /// </summary>
    [SRDISingleton]
    internal class Obj_VariableRateMapReport_V1_Factory
    {
        /// <summary>
        /// The result is Success true after both entries are appended. Otherwise it is Success
        /// false with the exception text prefixed by this factory's name.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();
            try
            {
                var syncObject = JsonConvert.DeserializeObject<Obj_VariableRateMapReport_V1>(revision.ObjectData);
                var row = new VariableRateMapReport_FastUpdate();
                row.VariableRateMapReportID = syncObject.VariableRateMapReportID;
                // A deletion copies no fields beyond the id, so the report JSON and dates keep
                // their defaults.
                if (!revision.Deleted)
                {
                    row.FarmID = syncObject.FarmID;
                    row.FarmContactID = syncObject.FarmContactID;
                    row.LogoFileReferenceID = syncObject.LogoFileReferenceID;
                    row.Description = syncObject.Description;
                    // The report date is re-labelled as UTC without converting its clock value.
                    row.ReportDate = DateTime.SpecifyKind(syncObject.ReportDate, DateTimeKind.Utc);
                    row.ReportDataVersion = syncObject.ReportDataVersion;
                    // The JSON is stored as received. Interpreting it according to
                    // ReportDataVersion is left to whoever reads the row.
                    row.ReportDataJSON = syncObject.ReportDataJSON;
                }
                row.Deleted = revision.Deleted;

                FastUpdates.Add(row);
                // If building this record throws, the row appended just above stays queued while
                // the result reports failure.
                FastUpdates.Add(revision.ToDatabaseRevisionFast(syncObject.VariableRateMapReportID, row.TableName));
                result.Success = true;
            }
            catch (Exception e)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_VariableRateMapReport_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return result;
        }
    }
}

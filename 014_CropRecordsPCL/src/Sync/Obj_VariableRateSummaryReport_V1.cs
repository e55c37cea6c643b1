/*
 * Holds a variable rate summary report: farm and contact ids, a description, a date, and a report
 * body as a versioned JSON string. These are carried opt-in by Newtonsoft.Json, and RowID is an
 * unserialized alias of the key.
 */
using System;
using Newtonsoft.Json;
using System.ComponentModel;
using NodaTime;
using Newtonsoft.Json;

#nullable enable

namespace CropRecordsPCL.Sync
{
    // ─────────────────────────────────────────────────────────────────────
    //  VariableRateSummaryReport
    // ─────────────────────────────────────────────────────────────────────
    [JsonObject (MemberSerialization.OptIn)]
    public class Obj_VariableRateSummaryReport_V1 : ISyncObject
    {
        // ── PK ────────────────────────────────────────────────────────────
        public Guid RowID { get { return VariableRateSummaryReportID; } set { VariableRateSummaryReportID = value; } }

        [JsonProperty ()] public Guid VariableRateSummaryReportID { get; set; }

        // ── Records-real (non-PK non-replication-plumbing) ────────────────
        [JsonProperty ()] public Guid FarmID { get; set; }
        [JsonProperty ()] public Guid FarmContactID { get; set; }
        [JsonProperty ()] public string Description { get; set; }
        [JsonProperty ()] public DateTime ReportDate { get; set; }
        [JsonProperty ()] public string ReportDataVersion { get; set; }
        /// <summary>
        /// Kept as raw text and never parsed in this class; ReportDataVersion tells readers how to
        /// read it.
        /// </summary>
        [JsonProperty ()] public string ReportDataJSON { get; set; }
        public Obj_VariableRateSummaryReport_V1 ()
        {
            VariableRateSummaryReportID = Guid.Empty;
            FarmContactID = Guid.Empty;
            FarmID = Guid.Empty;
            Description = "";
            ReportDataVersion = "";
            ReportDataJSON = "";
            // Set to the current UTC time. Newtonsoft.Json builds objects through this
            // constructor, so a payload without ReportDate keeps the time it was read.
            ReportDate = DateTime.UtcNow;
        }
    }
}

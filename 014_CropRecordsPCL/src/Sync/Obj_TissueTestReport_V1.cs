/*
 * Holds a tissue test report whose body is a JSON string, ReportDataJSON, versioned by
 * ReportDataVersion, along with the farm, contact, description and date. Newtonsoft.Json carries
 * only the marked members, so RowID, an alias for the key, is left out.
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
    //  TissueTestReport
    // ─────────────────────────────────────────────────────────────────────
    [JsonObject (MemberSerialization.OptIn)]
    public class Obj_TissueTestReport_V1 : ISyncObject
    {
        // ── PK ────────────────────────────────────────────────────────────
        public Guid RowID { get { return TissueTestReportID; } set { TissueTestReportID = value; } }

        [JsonProperty ()] public Guid TissueTestReportID { get; set; }

        // ── Records-real (non-PK non-replication-plumbing) ────────────────
        [JsonProperty ()] public Guid FarmID { get; set; }
        [JsonProperty ()] public Guid FarmContactID { get; set; }
        [JsonProperty ()] public string Description { get; set; }
        [JsonProperty ()] public DateTime ReportDate { get; set; }
        [JsonProperty ()] public string ReportDataVersion { get; set; }
        /// <summary>
        /// Raw nested JSON text, not parsed here; ReportDataVersion tells readers which layout it
        /// follows.
        /// </summary>
        [JsonProperty ()] public string ReportDataJSON { get; set; }
        public Obj_TissueTestReport_V1 ()
        {
            TissueTestReportID = Guid.Empty;
            FarmContactID = Guid.Empty;
            FarmID = Guid.Empty;
            Description = "";
            ReportDataVersion = "";
            ReportDataJSON = "";
            // Dated at construction in UTC, and that value stands when incoming JSON omits the
            // date.
            ReportDate = DateTime.UtcNow;
        }
    }
}

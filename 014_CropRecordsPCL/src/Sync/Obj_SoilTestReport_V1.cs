/*
 * Holds a soil test report whose results travel as a JSON string in ReportDataJSON, tagged by
 * ReportDataVersion. Beside them sit its farm, contact, description, format and date.
 * Newtonsoft.Json serializes only the marked properties, so RowID, a second handle on the key, is
 * left out.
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
    //  SoilTestReport
    // ─────────────────────────────────────────────────────────────────────
    [JsonObject (MemberSerialization.OptIn)]
    public class Obj_SoilTestReport_V1 : ISyncObject
    {
        // ── PK ────────────────────────────────────────────────────────────
        public Guid RowID { get { return SoilTestReportID; } set { SoilTestReportID = value; } }

        [JsonProperty ()] public Guid SoilTestReportID { get; set; }

        // ── Records-real (non-PK non-replication-plumbing) ────────────────
        [JsonProperty ()] public Guid FarmID { get; set; }
        [JsonProperty ()] public Guid FarmContactID { get; set; }
        [JsonProperty ()] public string Description { get; set; }
        [JsonProperty ()] public string Format { get; set; }
        [JsonProperty ()] public DateTime ReportDate { get; set; }
        [JsonProperty ()] public string ReportDataVersion { get; set; }
        /// <summary>
        /// Nested report data kept as raw text; this class neither parses nor checks it, so readers
        /// go by ReportDataVersion to know how to interpret it.
        /// </summary>
        [JsonProperty ()] public string ReportDataJSON { get; set; }
        public Obj_SoilTestReport_V1 ()
        {
            SoilTestReportID = Guid.Empty;
            FarmContactID = Guid.Empty;
            FarmID = Guid.Empty;
            Description = "";
            ReportDataVersion = "";
            ReportDataJSON = "";
            ReportDate = DateTime.UtcNow;
            Format = "";
        }
    }
}

/*
 * Holds a spray report and the state of three related outputs: the spray report itself, a
 * herbicide-used report and a herbicide summary report. Each output has its own path and int
 * status, and the two herbicide outputs also have their own date. Everything marked JsonProperty
 * travels through Newtonsoft.Json, while RowID only aliases the key.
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
    //  SprayReport
    // ─────────────────────────────────────────────────────────────────────
    [JsonObject (MemberSerialization.OptIn)]
    public class Obj_SprayReport_V1 : ISyncObject
    {
        // ── PK ────────────────────────────────────────────────────────────
        public Guid RowID { get { return SprayReportID; } set { SprayReportID = value; } }

        [JsonProperty ()] public Guid SprayReportID { get; set; }

        // ── Records-real (non-PK non-replication-plumbing) ────────────────
        [JsonProperty ()] public DateTime SprayReportDate { get; set; }
        [JsonProperty ()] public Guid FarmID { get; set; }
        /// <summary>
        /// Issued and the status fields are plain ints with no enum or range check here, and the
        /// constructor sets each to 0.
        /// </summary>
        [JsonProperty ()] public int Issued { get; set; }
        [JsonProperty ()] public string SprayReportPath { get; set; }
        [JsonProperty ()] public int SprayReportStatus { get; set; }
        [JsonProperty ()] public string Description { get; set; }
        [JsonProperty ()] public string HerbicideUsedReportPath { get; set; }
        [JsonProperty ()] public int HerbicideUsedReportStatus { get; set; }
        [JsonProperty ()] public DateTime HerbicideUsedReportDate { get; set; }
        [JsonProperty ()] public string HerbicideSummaryReportPath { get; set; }
        [JsonProperty ()] public int HerbicideSummaryReportStatus { get; set; }
        [JsonProperty ()] public DateTime HerbicideSummaryReportDate { get; set; }
        [JsonProperty ()] public Guid CreatedByFarmContactID { get; set; }
        public Obj_SprayReport_V1 ()
        {
            SprayReportID = Guid.Empty;
            // All three dates start at the current UTC time, read separately, so on one new object
            // they may differ by a few ticks.
            SprayReportDate = DateTime.UtcNow;
            FarmID = Guid.Empty;
            Issued = 0;
            // Paths start empty rather than null, so string checks on a new report see an empty
            // path.
            SprayReportPath = "";
            SprayReportStatus = 0;
            Description = "";
            HerbicideUsedReportPath = "";
            HerbicideUsedReportStatus = 0;
            HerbicideUsedReportDate = DateTime.UtcNow;
            HerbicideSummaryReportPath = "";
            HerbicideSummaryReportStatus = 0;
            HerbicideSummaryReportDate = DateTime.UtcNow;
            CreatedByFarmContactID = Guid.Empty;
        }
    }
}

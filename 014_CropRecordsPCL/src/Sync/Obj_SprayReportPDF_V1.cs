/*
 * Records one generated spray report PDF: the spray report, farm, file reference and contact it
 * belongs to, its date and a free-form report type. It is sent opt-in through Newtonsoft.Json, and
 * RowID mirrors the key without being in the JSON.
 */
using System;
using Newtonsoft.Json;
using NodaTime;
using Newtonsoft.Json;

#nullable enable

namespace CropRecordsPCL.Sync
{
    // ─────────────────────────────────────────────────────────────────────
    //  SprayReportPDF
    // ─────────────────────────────────────────────────────────────────────
    [JsonObject (MemberSerialization.OptIn)]
    public class Obj_SprayReportPDF_V1 : ISyncObject
    {
        // ── PK ────────────────────────────────────────────────────────────
        public Guid RowID { get { return SprayReportPDFID; } set { SprayReportPDFID = value; } }

        [JsonProperty ()] public Guid SprayReportPDFID { get; set; }

        // ── Records-real (non-PK non-replication-plumbing) ────────────────
        [JsonProperty ()] public Guid SprayReportID { get; set; }
        [JsonProperty ()] public Guid FarmID { get; set; }
        [JsonProperty ()] public DateTime ReportDate { get; set; }
        [JsonProperty ()] public Guid FileReferenceID { get; set; }
        [JsonProperty ()] public Guid FarmContactID { get; set; }
        [JsonProperty ()] public string ReportType { get; set; }
        public Obj_SprayReportPDF_V1 ()
        {
            SprayReportPDFID = Guid.Empty;
            SprayReportID = Guid.Empty;
            FarmID = Guid.Empty;
            // Defaults to the construction time in UTC. ReportType defaults to an empty string, so
            // a fresh object starts with a non-null type.
            ReportDate = DateTime.UtcNow;
            FileReferenceID = Guid.Empty;
            FarmContactID = Guid.Empty;
            ReportType = "";
        }
    }
}

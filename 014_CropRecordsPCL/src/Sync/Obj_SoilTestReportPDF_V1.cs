/*
 * Records one stored PDF of a soil test report for opt-in JSON sync. It ties together the report,
 * farm, file reference and contact, with a report date. RowID reads and writes the key but is not
 * serialized.
 */
using System;
using Newtonsoft.Json;
using NodaTime;
using Newtonsoft.Json;

#nullable enable

namespace CropRecordsPCL.Sync
{
    // ─────────────────────────────────────────────────────────────────────
    //  SoilTestReportPDF
    // ─────────────────────────────────────────────────────────────────────
    [JsonObject (MemberSerialization.OptIn)]
    public class Obj_SoilTestReportPDF_V1 : ISyncObject
    {
        // ── PK ────────────────────────────────────────────────────────────
        public Guid RowID { get { return SoilTestReportPDFID; } set { SoilTestReportPDFID = value; } }

        [JsonProperty ()] public Guid SoilTestReportPDFID { get; set; }

        // ── Records-real (non-PK non-replication-plumbing) ────────────────
        [JsonProperty ()] public Guid SoilTestReportID { get; set; }
        [JsonProperty ()] public Guid FarmID { get; set; }
        [JsonProperty ()] public DateTime ReportDate { get; set; }
        [JsonProperty ()] public Guid FileReferenceID { get; set; }
        [JsonProperty ()] public Guid FarmContactID { get; set; }
        public Obj_SoilTestReportPDF_V1 ()
        {
            SoilTestReportPDFID = Guid.Empty;
            SoilTestReportID = Guid.Empty;
            FarmID = Guid.Empty;
            // Stamped with the current UTC time at construction. Deserialization also starts from
            // this constructor, so a payload without ReportDate yields the time it was read, not a
            // blank date.
            ReportDate = DateTime.UtcNow;
            FileReferenceID = Guid.Empty;
            FarmContactID = Guid.Empty;
        }
    }
}

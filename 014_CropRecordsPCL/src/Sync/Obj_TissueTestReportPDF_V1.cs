/*
 * Records one PDF produced for a tissue test report, serialized opt-in by Newtonsoft.Json. It
 * links the report, farm, file reference and contact, with a report date. RowID reads and writes
 * the key without being serialized.
 */
using System;
using Newtonsoft.Json;
using NodaTime;
using Newtonsoft.Json;

#nullable enable

namespace CropRecordsPCL.Sync
{
    // ─────────────────────────────────────────────────────────────────────
    //  TissueTestReportPDF
    // ─────────────────────────────────────────────────────────────────────
    [JsonObject (MemberSerialization.OptIn)]
    public class Obj_TissueTestReportPDF_V1 : ISyncObject
    {
        // ── PK ────────────────────────────────────────────────────────────
        public Guid RowID { get { return TissueTestReportPDFID; } set { TissueTestReportPDFID = value; } }

        [JsonProperty ()] public Guid TissueTestReportPDFID { get; set; }

        // ── Records-real (non-PK non-replication-plumbing) ────────────────
        [JsonProperty ()] public Guid TissueTestReportID { get; set; }
        [JsonProperty ()] public Guid FarmID { get; set; }
        [JsonProperty ()] public DateTime ReportDate { get; set; }
        /// <summary>
        /// Like the other links, this starts as Guid.Empty until it is assigned.
        /// </summary>
        [JsonProperty ()] public Guid FileReferenceID { get; set; }
        [JsonProperty ()] public Guid FarmContactID { get; set; }
        public Obj_TissueTestReportPDF_V1 ()
        {
            TissueTestReportPDFID = Guid.Empty;
            TissueTestReportID = Guid.Empty;
            FarmID = Guid.Empty;
            // Construction time in UTC. Newtonsoft.Json builds objects through this constructor,
            // so a payload that omits ReportDate keeps the time it was read.
            ReportDate = DateTime.UtcNow;
            FileReferenceID = Guid.Empty;
            FarmContactID = Guid.Empty;
        }
    }
}

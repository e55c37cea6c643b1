/*
 * Records one PDF of a variable rate map report, sent opt-in through Newtonsoft.Json. It links the
 * report, farm, file reference and contact, with a report date. RowID is an unserialized alias of
 * the key.
 */
using System;
using Newtonsoft.Json;
using NodaTime;
using Newtonsoft.Json;

#nullable enable

namespace CropRecordsPCL.Sync
{
    // ─────────────────────────────────────────────────────────────────────
    //  VariableRateMapReportPDF
    // ─────────────────────────────────────────────────────────────────────
    [JsonObject (MemberSerialization.OptIn)]
    public class Obj_VariableRateMapReportPDF_V1 : ISyncObject
    {
        // ── PK ────────────────────────────────────────────────────────────
        public Guid RowID { get { return VariableRateMapReportPDFID; } set { VariableRateMapReportPDFID = value; } }

        [JsonProperty ()] public Guid VariableRateMapReportPDFID { get; set; }

        // ── Records-real (non-PK non-replication-plumbing) ────────────────
        [JsonProperty ()] public Guid VariableRateMapReportID { get; set; }
        [JsonProperty ()] public Guid FarmID { get; set; }
        [JsonProperty ()] public DateTime ReportDate { get; set; }
        /// <summary>
        /// Guid of the stored PDF file; like the other ids, it starts as Guid.Empty.
        /// </summary>
        [JsonProperty ()] public Guid FileReferenceID { get; set; }
        [JsonProperty ()] public Guid FarmContactID { get; set; }
        public Obj_VariableRateMapReportPDF_V1 ()
        {
            VariableRateMapReportPDFID = Guid.Empty;
            VariableRateMapReportID = Guid.Empty;
            FarmID = Guid.Empty;
            // UTC construction time. Newtonsoft.Json creates instances through this constructor,
            // so a payload missing ReportDate keeps the time it was read.
            ReportDate = DateTime.UtcNow;
            FileReferenceID = Guid.Empty;
            FarmContactID = Guid.Empty;
        }
    }
}

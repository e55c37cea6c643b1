/*
 * Joins a variable rate summary report to one field through a row with its own key, serialized
 * opt-in by Newtonsoft.Json. RowID reads and writes that key but is not in the JSON.
 */
using System;
using Newtonsoft.Json;
using NodaTime;
using Newtonsoft.Json;

#nullable enable

namespace CropRecordsPCL.Sync
{
    // ─────────────────────────────────────────────────────────────────────
    //  VariableRateSummaryReportField
    // ─────────────────────────────────────────────────────────────────────
    [JsonObject (MemberSerialization.OptIn)]
    public class Obj_VariableRateSummaryReportField_V1 : ISyncObject
    {
        // ── PK ────────────────────────────────────────────────────────────
        public Guid RowID { get { return VariableRateSummaryReportFieldID; } set { VariableRateSummaryReportFieldID = value; } }

        [JsonProperty ()] public Guid VariableRateSummaryReportFieldID { get; set; }

        // ── Records-real (non-PK non-replication-plumbing) ────────────────
        [JsonProperty ()] public Guid VariableRateSummaryReportID { get; set; }
        /// <summary>
        /// Nothing here stops two rows from sharing a report id with different fields, or from
        /// naming the same field twice.
        /// </summary>
        [JsonProperty ()] public Guid FieldID { get; set; }
        public Obj_VariableRateSummaryReportField_V1 ()
        {
            VariableRateSummaryReportFieldID = Guid.Empty;
            VariableRateSummaryReportID = Guid.Empty;
            FieldID = Guid.Empty;
        }
    }
}

/*
 * Joins a tissue test report to one tissue test through a row with its own key, sent opt-in
 * through Newtonsoft.Json. RowID is an alias of that key and is not serialized.
 */
using System;
using Newtonsoft.Json;
using NodaTime;
using Newtonsoft.Json;

#nullable enable

namespace CropRecordsPCL.Sync
{
    // ─────────────────────────────────────────────────────────────────────
    //  TissueTestReportTissueTest
    // ─────────────────────────────────────────────────────────────────────
    [JsonObject (MemberSerialization.OptIn)]
    public class Obj_TissueTestReportTissueTest_V1 : ISyncObject
    {
        // ── PK ────────────────────────────────────────────────────────────
        public Guid RowID { get { return TissueTestReportTissueTestID; } set { TissueTestReportTissueTestID = value; } }

        [JsonProperty ()] public Guid TissueTestReportTissueTestID { get; set; }

        // ── Records-real (non-PK non-replication-plumbing) ────────────────
        [JsonProperty ()] public Guid TissueTestReportID { get; set; }
        [JsonProperty ()] public Guid TissueTestID { get; set; }
        public Obj_TissueTestReportTissueTest_V1 ()
        {
            // All three ids start as Guid.Empty until the caller assigns the row's own key and
            // both ends.
            TissueTestReportTissueTestID = Guid.Empty;
            TissueTestReportID = Guid.Empty;
            TissueTestID = Guid.Empty;
        }
    }
}

/*
 * Links a spray report to a field work order and gives the link a position through SortOrder, for
 * opt-in JSON sync. RowID is an unserialized alias of the key.
 */
using System;
using Newtonsoft.Json;
using NodaTime;
using Newtonsoft.Json;

#nullable enable

namespace CropRecordsPCL.Sync
{
    // ─────────────────────────────────────────────────────────────────────
    //  SprayReportWorkOrder
    // ─────────────────────────────────────────────────────────────────────
    [JsonObject (MemberSerialization.OptIn)]
    public class Obj_SprayReportWorkOrder_V1 : ISyncObject
    {
        // ── PK ────────────────────────────────────────────────────────────
        public Guid RowID { get { return SprayReportWorkOrderID; } set { SprayReportWorkOrderID = value; } }

        [JsonProperty ()] public Guid SprayReportWorkOrderID { get; set; }

        // ── Records-real (non-PK non-replication-plumbing) ────────────────
        [JsonProperty ()] public Guid SprayReportID { get; set; }
        [JsonProperty ()] public Guid FieldWorkOrderID { get; set; }
        [JsonProperty ()] public long SortOrder { get; set; }
        public Obj_SprayReportWorkOrder_V1 ()
        {
            SprayReportWorkOrderID = Guid.Empty;
            SprayReportID = Guid.Empty;
            FieldWorkOrderID = Guid.Empty;
            // Defaults to the current UTC tick count, so links built later get larger values than
            // earlier ones; two objects built 1 ms apart differ by 10,000 ticks.
            SortOrder = DateTime.UtcNow.Ticks;
        }
    }
}

/*
 * Holds the header of a plant stand report for JSON sync: its key, the farm and contact ids, a
 * description and a date kept as a long. Only JsonProperty members are serialized, so RowID, an
 * alias for the key, never appears in the JSON.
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
    //  ElnoRexPlantStandReport
    // ─────────────────────────────────────────────────────────────────────
    [JsonObject (MemberSerialization.OptIn)]
    public class Obj_ElnoRexPlantStandReport_V1 : ISyncObject
    {
        // ── PK ────────────────────────────────────────────────────────────
        public Guid RowID { get { return ElnoRexPlantStandReportID; } set { ElnoRexPlantStandReportID = value; } }

        [JsonProperty ()] public Guid ElnoRexPlantStandReportID { get; set; }

        // ── Records-real (non-PK non-replication-plumbing) ────────────────
        [JsonProperty ()] public Guid FarmID { get; set; }
        [JsonProperty ()] public Guid FarmContactID { get; set; }
        [JsonProperty ()] public string Description { get; set; }
        /// <summary>
        /// No constructor sets anything, so this starts at 0 and Description starts as null.
        /// </summary>
        [JsonProperty ()] public long ReportDateTicks { get; set; }
    }
}

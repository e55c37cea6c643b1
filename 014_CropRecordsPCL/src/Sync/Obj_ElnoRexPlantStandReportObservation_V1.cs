/*
 * Holds one row that links a plant stand report to a field, a crop planting and an observation, as
 * a flat object that Newtonsoft.Json turns to and from JSON for sync. OptIn means only members
 * marked JsonProperty are serialized, so RowID, which carries no mark, stays out of the JSON and
 * only reads and writes the key below.
 */
using System;
using Newtonsoft.Json;
using NodaTime;
using Newtonsoft.Json;

#nullable enable

namespace CropRecordsPCL.Sync
{
    // ─────────────────────────────────────────────────────────────────────
    //  ElnoRexPlantStandReportObservation
    // ─────────────────────────────────────────────────────────────────────
    [JsonObject (MemberSerialization.OptIn)]
    public class Obj_ElnoRexPlantStandReportObservation_V1 : ISyncObject
    {
        // ── PK ────────────────────────────────────────────────────────────
        public Guid RowID { get { return ElnoRexPlantStandReportObservationID; } set { ElnoRexPlantStandReportObservationID = value; } }

        /// <summary>
        /// Primary key; RowID is a second name for this same value.
        /// </summary>
        [JsonProperty ()] public Guid ElnoRexPlantStandReportObservationID { get; set; }

        // ── Records-real (non-PK non-replication-plumbing) ────────────────
        [JsonProperty ()] public Guid ElnoRexPlantStandReportID { get; set; }
        [JsonProperty ()] public Guid FieldID { get; set; }
        [JsonProperty ()] public Guid CropPlantingID { get; set; }
        [JsonProperty ()] public Guid ElnoRexPlantStandObservationID { get; set; }
        public Obj_ElnoRexPlantStandReportObservation_V1 ()
        {
            // Every id starts as Guid.Empty and stays so until the caller assigns real ids.
            ElnoRexPlantStandReportObservationID = Guid.Empty;
            ElnoRexPlantStandReportID = Guid.Empty;
            FieldID = Guid.Empty;
            CropPlantingID = Guid.Empty;
            ElnoRexPlantStandObservationID = Guid.Empty;
        }
    }
}

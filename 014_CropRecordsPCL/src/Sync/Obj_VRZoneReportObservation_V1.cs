/*
 * Holds one row linking a VR zone report to a field, a crop planting and a VR zone observation,
 * serialized opt-in by Newtonsoft.Json. RowID aliases the key and stays out of the JSON.
 */
using System;
using Newtonsoft.Json;
using NodaTime;
using Newtonsoft.Json;

#nullable enable

namespace CropRecordsPCL.Sync
{
    // ─────────────────────────────────────────────────────────────────────
    //  VRZoneReportObservation
    // ─────────────────────────────────────────────────────────────────────
    [JsonObject (MemberSerialization.OptIn)]
    public class Obj_VRZoneReportObservation_V1 : ISyncObject
    {
        // ── PK ────────────────────────────────────────────────────────────
        public Guid RowID { get { return VRZoneReportObservationID; } set { VRZoneReportObservationID = value; } }

        [JsonProperty ()] public Guid VRZoneReportObservationID { get; set; }

        // ── Records-real (non-PK non-replication-plumbing) ────────────────
        [JsonProperty ()] public Guid VRZoneReportID { get; set; }
        [JsonProperty ()] public Guid FieldID { get; set; }
        [JsonProperty ()] public Guid CropPlantingID { get; set; }
        /// <summary>
        /// Each link is a plain Guid, and nothing here checks that the referenced rows exist.
        /// </summary>
        [JsonProperty ()] public Guid VRZoneObservationID { get; set; }
        public Obj_VRZoneReportObservation_V1 ()
        {
            // Every id starts as Guid.Empty, because constructing this object creates no key;
            // callers set VRZoneReportObservationID or RowID themselves.
            VRZoneReportObservationID = Guid.Empty;
            VRZoneReportID = Guid.Empty;
            FieldID = Guid.Empty;
            CropPlantingID = Guid.Empty;
            VRZoneObservationID = Guid.Empty;
        }
    }
}

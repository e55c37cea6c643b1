/*
 * Holds a VR zone report header: the key, farm and contact ids, a description and a date as a long
 * number. All of these are sent opt-in through Newtonsoft.Json, while RowID only aliases the key.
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
    //  VRZoneReport
    // ─────────────────────────────────────────────────────────────────────
    [JsonObject (MemberSerialization.OptIn)]
    public class Obj_VRZoneReport_V1 : ISyncObject
    {
        // ── PK ────────────────────────────────────────────────────────────
        public Guid RowID { get { return VRZoneReportID; } set { VRZoneReportID = value; } }

        [JsonProperty ()] public Guid VRZoneReportID { get; set; }

        // ── Records-real (non-PK non-replication-plumbing) ────────────────
        [JsonProperty ()] public Guid FarmID { get; set; }
        [JsonProperty ()] public Guid FarmContactID { get; set; }
        [JsonProperty ()] public string Description { get; set; }
        /// <summary>
        /// There is no constructor, so this is 0 and Description is null on a new object.
        /// </summary>
        [JsonProperty ()] public long ReportDateTicks { get; set; }
    }
}

/*
 * Joins a swat map report to one swat map as a link row with its own key, serialized opt-in by
 * Newtonsoft.Json. RowID aliases that key and is not serialized.
 */
using System;
using Newtonsoft.Json;
using NodaTime;
using Newtonsoft.Json;

#nullable enable

namespace CropRecordsPCL.Sync
{
    // ─────────────────────────────────────────────────────────────────────
    //  SwatMapReportField
    // ─────────────────────────────────────────────────────────────────────
    [JsonObject (MemberSerialization.OptIn)]
    public class Obj_SwatMapReportField_V1 : ISyncObject
    {
        // ── PK ────────────────────────────────────────────────────────────
        public Guid RowID { get { return SwatMapReportFieldID; } set { SwatMapReportFieldID = value; } }

        [JsonProperty ()] public Guid SwatMapReportFieldID { get; set; }

        // ── Records-real (non-PK non-replication-plumbing) ────────────────
        [JsonProperty ()] public Guid SwatMapReportID { get; set; }
        /// <summary>
        /// Nothing here stops several rows from sharing one SwatMapReportID, each naming a
        /// different map.
        /// </summary>
        [JsonProperty ()] public Guid SwatMapID { get; set; }
        public Obj_SwatMapReportField_V1 ()
        {
            SwatMapReportFieldID = Guid.Empty;
            SwatMapReportID = Guid.Empty;
            SwatMapID = Guid.Empty;
        }
    }
}

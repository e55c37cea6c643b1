/*
 * Holds a swat map report header for opt-in JSON sync: the key, farm and contact ids, a
 * description and a date held as a long. RowID is an unserialized alias of the key.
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
    //  SwatMapReport
    // ─────────────────────────────────────────────────────────────────────
    [JsonObject (MemberSerialization.OptIn)]
    public class Obj_SwatMapReport_V1 : ISyncObject
    {
        // ── PK ────────────────────────────────────────────────────────────
        public Guid RowID { get { return SwatMapReportID; } set { SwatMapReportID = value; } }

        [JsonProperty ()] public Guid SwatMapReportID { get; set; }

        // ── Records-real (non-PK non-replication-plumbing) ────────────────
        [JsonProperty ()] public Guid FarmID { get; set; }
        [JsonProperty ()] public Guid FarmContactID { get; set; }
        [JsonProperty ()] public string Description { get; set; }
        /// <summary>
        /// With no constructor, this starts at 0 and Description at null, unlike the types here
        /// that set defaults.
        /// </summary>
        [JsonProperty ()] public long ReportDateTicks { get; set; }
    }
}

/*
 * Links a variable rate map report to a stored file reference and a GPS location id, as a row with
 * its own key for opt-in JSON sync. RowID aliases the key.
 */
using System;
using Newtonsoft.Json;
using NodaTime;
using Newtonsoft.Json;

#nullable enable

namespace CropRecordsPCL.Sync
{
    // ─────────────────────────────────────────────────────────────────────
    //  VariableRateMapReportFile
    // ─────────────────────────────────────────────────────────────────────
    [JsonObject (MemberSerialization.OptIn)]
    public class Obj_VariableRateMapReportFile_V1 : ISyncObject
    {
        // ── PK ────────────────────────────────────────────────────────────
        public Guid RowID { get { return VariableRateMapReportFileID; } set { VariableRateMapReportFileID = value; } }

        [JsonProperty ()] public Guid VariableRateMapReportFileID { get; set; }

        // ── Records-real (non-PK non-replication-plumbing) ────────────────
        [JsonProperty ()] public Guid VariableRateMapReportID { get; set; }
        [JsonProperty ()] public Guid FileReferenceID { get; set; }
        /// <summary>
        /// Internal, so code outside this assembly cannot read it, yet JsonProperty still makes
        /// Newtonsoft.Json write and read it.
        /// </summary>
        [JsonProperty ()] internal Guid GPSLocationID { get; set; }

        public Obj_VariableRateMapReportFile_V1 ()
        {
            // All ids start as Guid.Empty.
            VariableRateMapReportFileID = Guid.Empty;
            VariableRateMapReportID = Guid.Empty;
            FileReferenceID = Guid.Empty;
            GPSLocationID = Guid.Empty;
        }
    }
}

/*
 * Gives a variable rate map report a named entry carrying a Filename, keyed on its own Guid for
 * opt-in JSON sync. RowID aliases that key.
 */
using System;
using Newtonsoft.Json;
using NodaTime;
using Newtonsoft.Json;

#nullable enable

namespace CropRecordsPCL.Sync
{
    // ─────────────────────────────────────────────────────────────────────
    //  VariableRateMapReportPrescriptionGroup
    // ─────────────────────────────────────────────────────────────────────
    [JsonObject (MemberSerialization.OptIn)]
    public class Obj_VariableRateMapReportPrescriptionGroup_V1 : ISyncObject
    {
        // ── PK ────────────────────────────────────────────────────────────
        public Guid RowID { get { return VariableRateMapReportPrescriptionGroupID; } set { VariableRateMapReportPrescriptionGroupID = value; } }

        /// <summary>
        /// Obj_VariableRateMapReportPrescription_V2 has a property of the same name, which is how a
        /// prescription can point at one of these rows.
        /// </summary>
        [JsonProperty ()] public Guid VariableRateMapReportPrescriptionGroupID { get; set; }

        // ── Records-real (non-PK non-replication-plumbing) ────────────────
        [JsonProperty ()] public Guid VariableRateMapReportID { get; set; }
        [JsonProperty ()] public string Filename { get; set; }
        public Obj_VariableRateMapReportPrescriptionGroup_V1 ()
        {
            VariableRateMapReportPrescriptionGroupID = Guid.Empty;
            VariableRateMapReportID = Guid.Empty;
            // Set to string.Empty, so Filename is non-null on a new object.
            Filename = string.Empty;
        }
    }
}

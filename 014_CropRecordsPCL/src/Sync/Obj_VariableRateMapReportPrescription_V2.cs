/*
 * Carries every field of Obj_VariableRateMapReportPrescription_V1 plus
 * VariableRateMapReportPrescriptionGroupID, which lets a prescription sit under a named group row.
 * Both types serialize opt-in through Newtonsoft.Json, and here too RowID is an unserialized alias
 * of the key.
 */
using System;
using Newtonsoft.Json;
using NodaTime;
using Newtonsoft.Json;

#nullable enable

namespace CropRecordsPCL.Sync
{
    // ─────────────────────────────────────────────────────────────────────
    //  VariableRateMapReportPrescription
    // ─────────────────────────────────────────────────────────────────────
    [JsonObject (MemberSerialization.OptIn)]
    public class Obj_VariableRateMapReportPrescription_V2 : ISyncObject
    {
        // ── PK ────────────────────────────────────────────────────────────
        public Guid RowID { get { return VariableRateMapReportPrescriptionID; } set { VariableRateMapReportPrescriptionID = value; } }

        [JsonProperty ()] public Guid VariableRateMapReportPrescriptionID { get; set; }

        // ── Records-real (non-PK non-replication-plumbing) ────────────────
        [JsonProperty ()] public Guid VariableRateMapReportID { get; set; }
        [JsonProperty ()] public Guid VariableRatePrescriptionID { get; set; }
        [JsonProperty ()] public long SortOrder { get; set; }
        [JsonProperty ()] public string PrescriptionDataVersion { get; set; }
        [JsonProperty ()] public string PrescriptionDataJSON { get; set; }
        /// <summary>
        /// Matches the key name of Obj_VariableRateMapReportPrescriptionGroup_V1. JSON without this
        /// property leaves it at the Guid.Empty set in the constructor.
        /// </summary>
        [JsonProperty ()] public Guid VariableRateMapReportPrescriptionGroupID { get; set; }

        public Obj_VariableRateMapReportPrescription_V2 ()
        {
            VariableRateMapReportPrescriptionID = Guid.Empty;
            VariableRateMapReportID = Guid.Empty;
            VariableRatePrescriptionID = Guid.Empty;
            // SortOrder starts at 0 and the data strings start empty, so new rows need an explicit
            // order.
            SortOrder = 0;
            PrescriptionDataVersion = "";
            PrescriptionDataJSON = "";
            VariableRateMapReportPrescriptionGroupID = Guid.Empty;
        }
    }
}

/*
 * Holds one prescription inside a variable rate map report, serialized opt-in by Newtonsoft.Json.
 * It links to the report and the prescription, holds a SortOrder, and keeps the prescription's
 * data as a versioned JSON string. RowID aliases the key.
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
    public class Obj_VariableRateMapReportPrescription_V1 : ISyncObject
    {
        // ── PK ────────────────────────────────────────────────────────────
        public Guid RowID { get { return VariableRateMapReportPrescriptionID; } set { VariableRateMapReportPrescriptionID = value; } }

        [JsonProperty ()] public Guid VariableRateMapReportPrescriptionID { get; set; }

        // ── Records-real (non-PK non-replication-plumbing) ────────────────
        [JsonProperty ()] public Guid VariableRateMapReportID { get; set; }
        [JsonProperty ()] public Guid VariableRatePrescriptionID { get; set; }
        /// <summary>
        /// Starts at 0, unlike the spray report work order link, which defaults to a tick count, so
        /// new rows tie until a caller sets an order.
        /// </summary>
        [JsonProperty ()] public long SortOrder { get; set; }
        [JsonProperty ()] public string PrescriptionDataVersion { get; set; }
        /// <summary>
        /// Raw JSON text kept unparsed here; PrescriptionDataVersion labels its layout.
        /// </summary>
        [JsonProperty ()] public string PrescriptionDataJSON { get; set; }

        public Obj_VariableRateMapReportPrescription_V1 ()
        {
            VariableRateMapReportPrescriptionID = Guid.Empty;
            VariableRateMapReportID = Guid.Empty;
            VariableRatePrescriptionID = Guid.Empty;
            SortOrder = 0;
            PrescriptionDataVersion = "";
            PrescriptionDataJSON = "";
        }
    }
}

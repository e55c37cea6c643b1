/*
 * Holds one variable-rate calculation, saved as a JSON string plus a version tag. Guids tie it to
 * a prescription, contact, farm, field, crop planting and batch. It is serialized with Json.NET
 * for sync. RowID is an unserialized alias for VRCalcID. Every string starts as "" and every Guid
 * as Guid.Empty, so a payload that leaves a field out keeps that value.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_VRCalc_V1 : ISyncObject
    {
        /// <summary>
        /// For base control
        /// </summary>
        public Guid RowID
        {
            get { return VRCalcID; }
            set { VRCalcID = value; }
        }

        [JsonProperty]
        public Guid VRCalcID { get; set; }
        [JsonProperty]
        public Guid VariableRatePrescriptionID { get; set; }
        [JsonProperty]
        public Guid FarmContactID { get; set; }
        [JsonProperty]
        public long DateCreatedTicks { get; set; }
        /// <summary>
        /// The calculation body is stored as opaque text, and VRCalcJsonVersion travels beside it.
        /// Nothing here parses or checks either one.
        /// </summary>
        [JsonProperty]
        public string VRCalcJson { get; set; }
        [JsonProperty]
        public string VRCalcJsonVersion { get; set; }
        [JsonProperty]
        public Guid FarmID { get; set; }
        [JsonProperty]
        public Guid FieldID { get; set; }
        [JsonProperty]
        public Guid CropPlantingID { get; set; }
        [JsonProperty]
        public string Description { get; set; }

        /// <summary>
        /// Holds a Guid of the same kind as Obj_VRCalcBatch_V1's key. It stays at the constructor
        /// value unless the payload or caller sets it.
        /// </summary>
        [JsonProperty]
        public Guid VRCalcBatchID { get; set; }

        public Obj_VRCalc_V1()
        {
            VRCalcID = Guid.Empty;
            VariableRatePrescriptionID = Guid.Empty;
            FarmContactID = Guid.Empty;
            // UTC ticks taken when the object is built. The value is kept as a long, so it
            // round-trips as a plain number rather than a date string.
            DateCreatedTicks = DateTime.UtcNow.Ticks;
            VRCalcJson = "";
            VRCalcJsonVersion = "";
            FarmID = Guid.Empty;
            FieldID = Guid.Empty;
            CropPlantingID = Guid.Empty;
            Description = "";
            VRCalcBatchID = Guid.Empty;
        }
    }
}

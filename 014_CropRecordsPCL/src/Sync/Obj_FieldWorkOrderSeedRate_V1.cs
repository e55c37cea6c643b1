/*
 * Records a seeding rate, with its unit and a total-required amount, for one field work order and
 * crop variety, synced as JSON with only JsonProperty members sent; RowID aliases
 * FieldWorkOrderSeedRateID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldWorkOrderSeedRate_V1 : ISyncObject
    {
        public Guid RowID { get { return FieldWorkOrderSeedRateID; } set { FieldWorkOrderSeedRateID = value; } }
        [JsonProperty]
        public Guid FieldWorkOrderSeedRateID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid FieldWorkOrderID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string Rate { get; set; } = "0.0";
        [JsonProperty]
        public string RateUnit { get; set; } = "";
        /// <summary>
        /// Unlike Rate, which starts as "0.0", the total starts empty, so callers parsing it must
        /// handle an empty string.
        /// </summary>
        [JsonProperty]
        public string TotalRequired { get; set; } = "";
        [JsonProperty]
        public string TotalRequiredUnit { get; set; } = "";
        [JsonProperty]
        public Guid CropPlantingVarietyID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid CropVarietyID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string CropVarietyName { get; set; } = "";
    }
}

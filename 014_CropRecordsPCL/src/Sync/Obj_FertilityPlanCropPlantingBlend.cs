/*
 * Two versions of the JSON sync record linking a blend (BlendID) to a fertility plan crop planting
 * row. V2 adds FertilizerID and ApplicationPeriod alongside the V1 fields. Rate and quantity
 * values travel as strings. RowID maps to the record's own ID without being serialized.
 */
using Newtonsoft.Json;
namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FertilityPlanCropPlantingBlend_V1 : ISyncObject
    {
        public Guid RowID { get => FertilityPlanCropPlantingBlendID; set => FertilityPlanCropPlantingBlendID = value; }
        [JsonProperty] public Guid FertilityPlanCropPlantingBlendID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid FertilityPlanCropPlantingID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid BlendID { get; set; } = Guid.Empty;
        [JsonProperty] public string? Rate { get; set; } = "0.0";
        [JsonProperty] public string? RateUnit { get; set; } = "";
        [JsonProperty] public string? Notes { get; set; }
        [JsonProperty] public string? TotalQuantityOfProduct { get; set; } = "";
        [JsonProperty] public string? TotalQuantityUnit { get; set; } = "";
        /// <summary>
        /// Defaults to the current UTC tick count, counted in 100-nanosecond units, so a
        /// later-built row gets a larger value unless one is assigned or read from JSON. For
        /// example, two rows built one millisecond apart differ by 10,000.
        /// </summary>
        [JsonProperty] public long SortOrder { get; set; } = DateTime.UtcNow.Ticks;
        /// <summary>
        /// Leaves all three IDs at Guid.Empty, so callers must assign real IDs before the record
        /// points at any plan row or blend.
        /// </summary>
        public Obj_FertilityPlanCropPlantingBlend_V1()
        {
            FertilityPlanCropPlantingBlendID = System.Guid.Empty;
            FertilityPlanCropPlantingID = System.Guid.Empty;
            BlendID = System.Guid.Empty;
        }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FertilityPlanCropPlantingBlend_V2 : ISyncObject
    {
        public Guid RowID { get => FertilityPlanCropPlantingBlendID; set => FertilityPlanCropPlantingBlendID = value; }
        [JsonProperty] public Guid FertilityPlanCropPlantingBlendID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid FertilityPlanCropPlantingID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid BlendID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid FertilizerID { get; set; } = Guid.Empty;

        /// <summary>
        /// Non-nullable and starts as an empty string, unlike the nullable text fields around it.
        /// </summary>
        [JsonProperty] public string ApplicationPeriod { get; set; } = "";

        [JsonProperty] public string? Rate { get; set; } = "0.0";
        [JsonProperty] public string? RateUnit { get; set; } = "";
        [JsonProperty] public string? Notes { get; set; }
        [JsonProperty] public string? TotalQuantityOfProduct { get; set; } = "";
        [JsonProperty] public string? TotalQuantityUnit { get; set; } = "";
        [JsonProperty] public long SortOrder { get; set; } = DateTime.UtcNow.Ticks;
        /// <summary>
        /// As in V1, every ID starts as Guid.Empty, including the new FertilizerID.
        /// </summary>
        public Obj_FertilityPlanCropPlantingBlend_V2()
        {
            FertilityPlanCropPlantingBlendID = System.Guid.Empty;
            FertilityPlanCropPlantingID = System.Guid.Empty;
            BlendID = System.Guid.Empty;
            FertilizerID = System.Guid.Empty;
        }
    }
}

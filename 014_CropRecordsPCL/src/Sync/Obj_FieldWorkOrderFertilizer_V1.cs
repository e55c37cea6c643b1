/*
 * JSON sync record placing a fertilizer on a field work order. Unlike the blend record, Rate and
 * TotalQuantityOfProduct default to "0" and Notes defaults to an empty string rather than null.
 */
using Newtonsoft.Json;
namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldWorkOrderFertilizer_V1 : ISyncObject
    {
        public Guid RowID { get => FieldWorkOrderFertilizerID; set => FieldWorkOrderFertilizerID = value; }

        [JsonProperty] public Guid FieldWorkOrderFertilizerID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid FieldWorkOrderID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid FertilizerID { get; set; } = Guid.Empty;

        [JsonProperty] public string? Rate { get; set; } = "0";
        [JsonProperty] public string? RateUnit { get; set; } = "";

        [JsonProperty] public string? Notes { get; set; } = "";
        [JsonProperty] public string? TotalQuantityOfProduct { get; set; } = "0";
        [JsonProperty] public string? TotalQuantityUnit { get; set; } = "";
        /// <summary>
        /// Defaults to DateTime.UtcNow.Ticks, so a later-created row gets a larger value unless the
        /// JSON supplies one.
        /// </summary>
        [JsonProperty] public long SortOrder { get; set; } = DateTime.UtcNow.Ticks;

        /// <summary>
        /// Leaves all three IDs at Guid.Empty, so a new record points at no work order or
        /// fertilizer until they are set.
        /// </summary>
        public Obj_FieldWorkOrderFertilizer_V1()
        {
            FieldWorkOrderFertilizerID = System.Guid.Empty;
            FieldWorkOrderID = System.Guid.Empty;
            FertilizerID = System.Guid.Empty;
        }
    }
}

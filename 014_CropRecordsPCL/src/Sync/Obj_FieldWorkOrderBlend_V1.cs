/*
 * JSON sync record placing a blend on a field work order. It holds a string Rate defaulting to
 * "0.0", free-text notes, and a total product quantity with its unit. SortOrder defaults to the
 * creation time in UTC ticks.
 */
using Newtonsoft.Json;
namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldWorkOrderBlend_V1 : ISyncObject
    {
        public Guid RowID { get => FieldWorkOrderBlendID; set => FieldWorkOrderBlendID = value; }

        [JsonProperty] public Guid FieldWorkOrderBlendID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid FieldWorkOrderID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid BlendID { get; set; } = Guid.Empty;

        [JsonProperty] public string? Rate { get; set; } = "0.0";
        [JsonProperty] public string? RateUnit { get; set; } = "";

        [JsonProperty] public string? Notes { get; set; }
        [JsonProperty] public string? TotalQuantityOfProduct { get; set; } = "";
        [JsonProperty] public string? TotalQuantityUnit { get; set; } = "";
        [JsonProperty] public long SortOrder { get; set; } = DateTime.UtcNow.Ticks;

        /// <summary>
        /// Leaves the three IDs at Guid.Empty for the caller to fill in.
        /// </summary>
        public Obj_FieldWorkOrderBlend_V1()
        {
            FieldWorkOrderBlendID = System.Guid.Empty;
            FieldWorkOrderID = System.Guid.Empty;
            BlendID = System.Guid.Empty;
        }
    }
}

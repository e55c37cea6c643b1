/*
 * JSON sync record tying a blend to a field operation. FieldWorkOrderBlendID refers to a
 * work-order blend row. Rate and RateUnit default to empty strings, and SortOrder defaults to the
 * creation time in UTC ticks.
 */
using Newtonsoft.Json;
namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldOperationBlend_V1 : ISyncObject
    {
        public Guid RowID { get => FieldOperationBlendID; set => FieldOperationBlendID = value; }

        [JsonProperty] public Guid FieldOperationBlendID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid FieldOperationID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid BlendID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid FieldWorkOrderBlendID { get; set; } = Guid.Empty;

        [JsonProperty] public string? Rate { get; set; } = "";
        [JsonProperty] public string? RateUnit { get; set; } = "";

        [JsonProperty] public string? Notes { get; set; }
        [JsonProperty] public long SortOrder { get; set; } = DateTime.UtcNow.Ticks;

        /// <summary>
        /// All four IDs stay Guid.Empty until set, so a fresh record refers to no operation, blend
        /// or work-order blend.
        /// </summary>
        public Obj_FieldOperationBlend_V1()
        {
            FieldOperationBlendID = System.Guid.Empty;
            FieldOperationID = System.Guid.Empty;
            BlendID = System.Guid.Empty;
            FieldWorkOrderBlendID = System.Guid.Empty;
        }
    }
}

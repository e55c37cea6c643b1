/*
 * JSON sync record tying a fertilizer to a field operation, with FieldWorkOrderFertilizerID
 * referring to a work-order fertilizer row. Rate and RateUnit default to empty strings, and
 * SortOrder defaults to the creation time in UTC ticks.
 */
using Newtonsoft.Json;
namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldOperationFertilizer_V1 : ISyncObject
    {
        public Guid RowID { get => FieldOperationFertilizerID; set => FieldOperationFertilizerID = value; }

        [JsonProperty] public Guid FieldOperationFertilizerID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid FieldOperationID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid FertilizerID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid FieldWorkOrderFertilizerID { get; set; } = Guid.Empty;

        [JsonProperty] public string? Rate { get; set; } = "";
        [JsonProperty] public string? RateUnit { get; set; } = "";

        [JsonProperty] public string? Notes { get; set; }
        [JsonProperty] public long SortOrder { get; set; } = DateTime.UtcNow.Ticks;

        /// <summary>
        /// All four IDs start as Guid.Empty and must be assigned before the record refers to
        /// anything.
        /// </summary>
        public Obj_FieldOperationFertilizer_V1()
        {
            FieldOperationFertilizerID = System.Guid.Empty;
            FieldOperationID = System.Guid.Empty;
            FertilizerID = System.Guid.Empty;
            FieldWorkOrderFertilizerID = System.Guid.Empty;
        }
    }
}

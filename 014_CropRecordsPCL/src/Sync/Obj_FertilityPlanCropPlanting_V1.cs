/*
 * JSON sync record joining a crop planting to a fertility plan by their IDs. SortOrder defaults to
 * the creation time in UTC ticks. RowID maps to FertilityPlanCropPlantingID and is itself not
 * serialized.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FertilityPlanCropPlanting_V1 : ISyncObject
    {
        public Guid RowID { get => FertilityPlanCropPlantingID; set => FertilityPlanCropPlantingID = value; }

        [JsonProperty] public Guid FertilityPlanCropPlantingID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid CropPlantingID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid FertilityPlanID { get; set; } = Guid.Empty;

        [JsonProperty] public long SortOrder { get; set; } = DateTime.UtcNow.Ticks;

        public Obj_FertilityPlanCropPlanting_V1()
        {
            FertilityPlanCropPlantingID = System.Guid.Empty;
            CropPlantingID = System.Guid.Empty;
            FertilityPlanID = System.Guid.Empty;
        }
    }
}

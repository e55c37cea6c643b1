/*
 * JSON sync record joining a field work order to a fertility plan by their IDs. SortOrder defaults
 * to the creation time in UTC ticks. RowID maps to FertilityPlanFieldWorkOrderID and stays out of
 * the JSON.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FertilityPlanFieldWorkOrder_V1 : ISyncObject
    {
        public Guid RowID { get => FertilityPlanFieldWorkOrderID; set => FertilityPlanFieldWorkOrderID = value; }

        [JsonProperty] public Guid FertilityPlanFieldWorkOrderID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid FieldWorkOrderID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid FertilityPlanID { get; set; } = Guid.Empty;

        [JsonProperty] public long SortOrder { get; set; } = DateTime.UtcNow.Ticks;

        public Obj_FertilityPlanFieldWorkOrder_V1()
        {
            FertilityPlanFieldWorkOrderID = System.Guid.Empty;
            FieldWorkOrderID = System.Guid.Empty;
            FertilityPlanID = System.Guid.Empty;
        }
    }
}

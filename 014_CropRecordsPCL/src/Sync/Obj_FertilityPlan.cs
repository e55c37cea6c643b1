/*
 * Two versions of the JSON sync record for a fertility plan. OptIn serialization means only
 * members marked JsonProperty are written or read. V2 stores CropYear as an int instead of V1's
 * string and adds PriceListID. Both versions expose the plan's own ID through RowID.
 */
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FertilityPlan_V1 : ISyncObject
    {
        /// <summary>
        /// RowID has no JsonProperty, so it never appears in the JSON. It only reads and writes
        /// FertilityPlanID, which gives sync code one key name across record types.
        /// </summary>
        public Guid RowID { get => FertilityPlanID; set => FertilityPlanID = value; }

        [JsonProperty] public Guid FertilityPlanID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid FarmContactID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid FarmID { get; set; } = Guid.Empty;

        [JsonProperty] public string? CropYear { get; set; } = "0";
        [JsonProperty] public string? Description { get; set; } = "";
        /// <summary>
        /// Set to the UTC time at construction. When deserialized JSON omits DateCreated, that
        /// construction time stays in place.
        /// </summary>
        [JsonProperty] public DateTime DateCreated { get; set; } = DateTime.UtcNow;
        [JsonProperty] public string? FertilityPlanTitle { get; set; } = "";
    }

    /// <summary>
    /// V2 - CropYear changed from string to int. Added PriceListID.
    /// Implements IFertilityPlanProperties.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FertilityPlan_V2 : ISyncObject, IFertilityPlanProperties
    {
        public Guid RowID { get => FertilityPlanID; set => FertilityPlanID = value; }

        /// <summary>
        /// Defaults to 0 when neither the caller nor the JSON supplies a value.
        /// </summary>
        [JsonProperty] public int CropYear { get; set; }

        // Unique
        [JsonProperty] public Guid FertilityPlanID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid FarmContactID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid FarmID { get; set; } = Guid.Empty;

        // Others
        [JsonProperty] public string Description { get; set; } = string.Empty;
        [JsonProperty] public DateTime DateCreated { get; set; } = DateTime.UtcNow;
        [JsonProperty] public string FertilityPlanTitle { get; set; } = string.Empty;

        // New V2 properties
        [JsonProperty] public Guid PriceListID { get; set; } = Guid.Empty;

        public Obj_FertilityPlan_V2() { }
    }
}

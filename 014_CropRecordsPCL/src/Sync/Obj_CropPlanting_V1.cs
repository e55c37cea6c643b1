/*
 * Holds one planting of a field for a crop year as an opt-in JSON sync row. It ties together
 * field, farm, consultant and field region keys with acreage, neighbouring crops and progress
 * text, and RowID mirrors CropPlantingID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#nullable disable
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CropPlanting_V1 : ISyncObject
    {
        public Guid RowID
        {
            get => CropPlantingID;
            set => CropPlantingID = value;
        }

        [JsonProperty] public Guid CropPlantingID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid FarmID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid ConsultantID { get; set; } = Guid.Empty;
        /// <summary>
        /// Acres, CropYear and the two percent fields are text that default to "0". Nothing here
        /// parses or limits them.
        /// </summary>
        [JsonProperty] public string Acres { get; set; } = "0";
        [JsonProperty] public string CropYear { get; set; } = "0";
        [JsonProperty] public string CropToNorth { get; set; } = "";
        [JsonProperty] public string CropToSouth { get; set; } = "";
        [JsonProperty] public string CropToEast { get; set; } = "";
        [JsonProperty] public string CropToWest { get; set; } = "";
        [JsonProperty] public string PlantingDescription { get; set; } = "";
        /// <summary>
        /// DatePlanted is evaluated when the object is built, so a JSON row without DatePlanted
        /// gets the UTC time of deserialization, not a fixed value.
        /// </summary>
        [JsonProperty] public DateTime DatePlanted { get; set; } = DateTime.UtcNow;
        /// <summary>
        /// Starts true, like Active, for rows whose JSON omits it.
        /// </summary>
        [JsonProperty] public bool AcresLinkedToField { get; set; } = true;
        [JsonProperty] public string SeedingPercentComplete { get; set; } = "0";
        [JsonProperty] public string HarvestPercentComplete { get; set; } = "0";
        [JsonProperty] public bool Active { get; set; } = true;
        [JsonProperty] public Guid FieldRegionID { get; set; } = Guid.Empty;

        public Obj_CropPlanting_V1()
        {
            // assignments handled by member initializers
        }
    }
#nullable disable
}

/*
 * Holds one planting of a field for a crop year as an opt-in JSON sync row, carrying every V1
 * planting field plus a start and an end date. RowID mirrors CropPlantingID, and property
 * initializers supply all defaults.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#nullable disable
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CropPlanting_V2 : ISyncObject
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
        /// Acres and CropYear are text that default to "0".
        /// </summary>
        [JsonProperty] public string Acres { get; set; } = "0";
        [JsonProperty] public string CropYear { get; set; } = "0";
        [JsonProperty] public string CropToNorth { get; set; } = "";
        [JsonProperty] public string CropToSouth { get; set; } = "";
        [JsonProperty] public string CropToEast { get; set; } = "";
        [JsonProperty] public string CropToWest { get; set; } = "";
        [JsonProperty] public string PlantingDescription { get; set; } = "";
        /// <summary>
        /// DatePlanted is taken from the clock at construction, so a row whose JSON lacks it gets
        /// the UTC time at which it was deserialized.
        /// </summary>
        [JsonProperty] public DateTime DatePlanted { get; set; } = DateTime.UtcNow;
        [JsonProperty] public bool AcresLinkedToField { get; set; } = true;
        [JsonProperty] public string SeedingPercentComplete { get; set; } = "0";
        [JsonProperty] public string HarvestPercentComplete { get; set; } = "0";
        [JsonProperty] public bool Active { get; set; } = true;
        [JsonProperty] public Guid FieldRegionID { get; set; } = Guid.Empty;
        /// <summary>
        /// Both dates start at DateOnly.MinValue and keep it when the JSON omits them. Unlike
        /// DatePlanted, they hold no time of day or time zone.
        /// </summary>
        [JsonProperty] public DateOnly StartDate { get; set; } = DateOnly.MinValue;
        [JsonProperty] public DateOnly EndDate { get; set; } = DateOnly.MinValue;

        public Obj_CropPlanting_V2()
        {
            // assignments handled by member initializers
        }
    }
#nullable disable
}

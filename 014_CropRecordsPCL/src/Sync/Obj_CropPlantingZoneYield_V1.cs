/*
 * Holds per-zone yield statistics for one planting as an opt-in JSON sync row: average, spread,
 * range, share of the field average, zone acreage and goal. RowID mirrors CropPlantingZoneYieldID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#nullable disable
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CropPlantingZoneYield_V1 : ISyncObject
    {
        public Guid RowID
        {
            get => CropPlantingZoneYieldID;
            set => CropPlantingZoneYieldID = value;
        }

        /// <summary>
        /// The numeric fields have no initializer, so any that are missing from the JSON stay 0.0.
        /// </summary>
        [JsonProperty] public double YieldAverage { get; set; }
        [JsonProperty] public double YieldStdDev { get; set; }
        [JsonProperty] public double YieldMin { get; set; }
        [JsonProperty] public double YieldMax { get; set; }
        [JsonProperty] public double PercentOfFieldAverage { get; set; }
        [JsonProperty] public double ZoneAcres { get; set; }
        [JsonProperty] public double YieldGoal { get; set; }
        /// <summary>
        /// DateCreatedTicks is a raw tick count stored as a long. It stays 0 unless the JSON
        /// supplies it.
        /// </summary>
        [JsonProperty] public long DateCreatedTicks { get; set; }
        [JsonProperty] public Guid CropPlantingZoneYieldID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid CropPlantingID { get; set; } = Guid.Empty;
        [JsonProperty] public string Zone { get; set; } = "";
        [JsonProperty] public string YieldUnit { get; set; } = "";

        public Obj_CropPlantingZoneYield_V1()
        {
            // assignments handled by member initializers
        }
    }
#nullable disable
}

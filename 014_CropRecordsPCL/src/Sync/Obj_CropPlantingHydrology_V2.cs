using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// This adds salinity, yield and soil-moisture fields to V1. Opt-in serialization leaves RowID
    /// out of the JSON.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CropPlantingHydrology_V2 : ISyncObject
    {
        /// <summary>
        /// RowID mirrors CropPlantingID, so each planting keys at most one record of this version.
        /// </summary>
        public Guid RowID
        {
            get
            {
                return CropPlantingID;
            }
            set
            {
                CropPlantingID = value;
            }
        }

        /// <summary>
        /// This is unique to each CropPlanting column
        /// </summary>
        [JsonProperty]
        public Guid CropPlantingID { get; set; } = System.Guid.Empty;

        /// <summary>
        /// This determines the EtcPM. No value for miscellaneous plantings
        /// </summary>
        [JsonProperty]
        public String CropSeedType { get; set; } = "";

        /// <summary>
        /// This determines the EtcPM
        /// </summary>
        [JsonProperty]
        public DateTime CropSeedDate { get; set; } = DateTime.MinValue;

        /// <summary>
        /// ET of Crop relative to Reference Evapotranspiration  (pM stands for Penman-Monteith 
        /// (e.g, Evapotranspiration*EtcPM=(BC+IC))
        /// </summary>
        [JsonProperty]
        public Double EtcPM { get; set; }

        /// <summary>
        /// daily evaporation in inches
        /// </summary>
        [JsonProperty]
        public Double Dei { get; set; }

        /// <summary>
        /// depth to water in inches. Note: Water will move from lower to higher ET if DS less than 60 inches
        /// </summary>
        [JsonProperty]
        public Double DS { get; set; }

        /// <summary>
        /// VMC might still exist and it could be used for fallow, but it is not used in maps etc.
        /// </summary>
        [JsonProperty]
        public Double VMC { get; set; }

        /// <summary>
        /// EC of the soil water. If it is higher than the ECe_Threshold_dS_per_m, Et will be decreased by Et*ECe_tRmin/(ECe Threshold)
        /// </summary>
        [JsonProperty]
        public Double ECe_Assumed_EC_of_soil_water_dS_per_m { get; set; }

        /// <summary>
        /// EC of the soil water when the crop will be gin to have stress. Et will be decreased by Et*ECe_tRmin/(ECe Threshold) is sali soil water exceeds this
        /// </summary>
        [JsonProperty]
        public Double ECe_Threshold_dS_per_m { get; set; }

        /// <summary>
        /// This value has no attribute default, so it is 0 until it is set or read from JSON.
        /// </summary>
        [JsonProperty]
        public Double Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre { get; set; }

        /// <summary>
        /// The soil moisture now...  AWC not currently used (22/07/2025).
        /// </summary>
        [JsonProperty]
        public Double CurrentSoilMoistureContent_Guess_fraction { get; set; }
    }
}

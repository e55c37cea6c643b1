using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// This adds AutoGenerateWaterMaps and SchedulerSettings to V6. Only JsonProperty members are
    /// serialized, so RowID is omitted.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CropPlantingHydrology_V7 : ISyncObject
    {
        /// <summary>
        /// RowID mirrors CropPlantingID, so the planting ID is the key.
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
        /// This value has no attribute default, so it is 0 until it is assigned.
        /// </summary>
        [JsonProperty]
        public Double Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre { get; set; }

        /// <summary>
        /// The soil moisture now...  AWC not currently used (22/07/2025).
        /// </summary>
        [JsonProperty]
        public Double CurrentSoilMoistureContent_Guess_fraction { get; set; }

        [JsonProperty]
        public Double RootZoneDepthOnFirstDay_m { get; set; }

        /// <summary>
        /// The scaling factors start at 0, not 1, when nothing sets them.
        /// </summary>
        [JsonProperty]
        public Double ETScalingFactor__unitless { get; set; }

        [JsonProperty]
        public Double GridScalingFactor__unitless { get; set; }

        /// <summary>
        /// This has no initializer, so it defaults to false.
        /// </summary>
        [JsonProperty]
        public Boolean AutoGenerateWaterMaps { get; set; }

        [JsonProperty]
        public String MapSupplementaryText { get; set; } = "";

        /// <summary>
        /// The ET weights default to 0.4, 0.3, 0.2 and 0.1, which add up to 1.0. Keep that total if
        /// you change a default.
        /// </summary>
        [JsonProperty]
        public Double Layer12ETMultiplier { get; set; } = 0.4;

        [JsonProperty]
        public Double Layer24ETMultiplier { get; set; } = 0.3;

        [JsonProperty]
        public Double Layer36ETMultiplier { get; set; } = 0.2;

        [JsonProperty]
        public Double Layer48ETMultiplier { get; set; } = 0.1;


        /// <summary>
        /// The available-water weights default to the same split, also adding up to 1.0.
        /// </summary>
        [JsonProperty]
        public Double Layer12AvailableWaterMultiplier { get; set; } = 0.4;

        [JsonProperty]
        public Double Layer24AvailableWaterMultiplier { get; set; } = 0.3;

        [JsonProperty]
        public Double Layer36AvailableWaterMultiplier { get; set; } = 0.2;

        [JsonProperty]
        public Double Layer48AvailableWaterMultiplier { get; set; } = 0.1;

        /// <summary>
        /// Both top-layer flags default to true.
        /// </summary>
        [JsonProperty]
        public bool TopLayerETOnly { get; set; } = true;

        [JsonProperty]
        public bool TopLayerAvailableWaterOnly { get; set; } = true;

        /// <summary>
        /// This is stored as a plain string that defaults to "", never null, on a new record.
        /// </summary>
        [JsonProperty]
        public String SchedulerSettings { get; set; } = "";
    }
}

using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// Opt-in serialization writes only the JsonProperty members, so RowID stays out of the JSON
    /// and follows CropPlantingID.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CropPlantingHydrology_V1 : ISyncObject
    {
        /// <summary>
        /// RowID and CropPlantingID are the same value, so there is one hydrology record per
        /// planting.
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
    }
}

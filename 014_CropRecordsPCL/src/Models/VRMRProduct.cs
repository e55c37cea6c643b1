/*
 * Holds one product layer of a variable-rate prescription, with ten zone rates and a fertilizer or
 * blend ID; only members marked for JSON are written and read.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Models
{
    [JsonObject(MemberSerialization.OptIn)]
    public class VRMRProduct
    {
        [JsonProperty]
        public string ProductName { get; set; } = "";
        [JsonProperty]
        public string ProductUnit { get; set; } = "";
        [JsonProperty]
        public string TankOperation { get; set; } = "";
        [JsonProperty]
        public Guid FertilizerID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid BlendID { get; set; } = Guid.Empty;
        /// <summary>
        /// Not marked for JSON, so this and ConversionFactor come back as true and 1.0 after every
        /// load.
        /// </summary>
        public bool Interpolated { get; set; } = true;
        public double ConversionFactor { get; set; } = 1.0;
        [JsonProperty]
        public double Average { get; set; }
        [JsonProperty]
        public double[] ZoneRates { get; set; } // one rate per zone

        public VRMRProduct()
        {
            ZoneRates = new double[10];
            for (var i = 0; i < 10; i++)
            {
                ZoneRates[i] = 0.0;
            }
        }
    }
}

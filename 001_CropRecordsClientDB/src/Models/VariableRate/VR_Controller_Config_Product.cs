/*
 * One product line of a controller configuration: a name, an average and a ten-entry ZoneRates
 * array that starts at all zeros. Only these marked properties are serialized.
 */
using Newtonsoft.Json;

namespace CropRecordsClientDB.Models.VariableRate
{
    [JsonObject(MemberSerialization.OptIn)]
    public class VR_Controller_Config_Product
    {
        [JsonProperty]
        public string ProductName { get; set; }
        [JsonProperty]
        public double Average { get; set; }
        [JsonProperty]
        public double[] ZoneRates { get; set; }

        public VR_Controller_Config_Product()
        {
            ProductName = "";
            Average = 0;
            ZoneRates = new double[10];
            for (int x = 0; x < 10; x++)
            {
                ZoneRates[x] = 0.0;
            }
        }
    }
}

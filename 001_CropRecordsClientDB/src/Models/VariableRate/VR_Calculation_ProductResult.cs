/*
 * Serializable result for one product: a name, an average and ten zone rates, each starting at
 * zero. Opt-in serialization writes only these three marked properties.
 */
using Newtonsoft.Json;

namespace CropRecordsClientDB.Models.VariableRate
{
    [JsonObject(MemberSerialization.OptIn)]
    public class VR_Calculation_ProductResult
    {
        [JsonProperty]
        public string ProductName { get; set; }

        [JsonProperty]
        public double Average { get; set; }

        [JsonProperty]
        public double[] ZoneRates { get; set; }

        public VR_Calculation_ProductResult()
        {
            ProductName = "";
            Average = 0.0;
            ZoneRates = new double[10];
            for (int x = 0; x < 10; x++)
            {
                ZoneRates[x] = 0.0;
            }
        }

    }
}

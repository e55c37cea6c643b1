using Newtonsoft.Json;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    /// <summary>
    /// With opt-in serialization only members marked [JsonProperty] are written, so the JSON holds
    /// Products but not LayerDefaultVersion.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class VariableRateLayerDefault_Data_V1 : IVariableRateLayerDefault_Data
    {
        public string LayerDefaultVersion { get; set; }//Matches: VariableRateLayerDefault.LayerDefaultVersion

        [JsonProperty]
        public VRMRProduct [] Products { get; set; } //Each product in the layer

        public VariableRateLayerDefault_Data_V1()
        {
            LayerDefaultVersion = "1.0.0.0";
            // A new object always starts with five non-null products.
            Products = new VRMRProduct[5];
            for (int i = 0; i < 5; i++)
            {
                Products[i] = new VRMRProduct();
            }
        }
        
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }        
    }

    public static class VariableRateLayerDefault_Data_V1_Manager
    {
        public static VariableRateLayerDefault_Data_V1 FromJson(string Json)
        {
            VariableRateLayerDefault_Data_V1 retval = null;
            try
            {
                retval = JsonConvert.DeserializeObject<VariableRateLayerDefault_Data_V1>(Json);
            }
            catch
            {
                // Bad JSON returns null instead of throwing, so callers must check for null.
                retval = null;
            }
            return retval;
        }



        /// <summary>
        /// This will return the average Variable Rate for a certain product in the layer
        /// </summary>
        /// <param name="variableRateLayerDefaultDataV1"></param>
        /// <param name="P"></param>
        /// <returns></returns>
        public static double GetAverageForProduct(this VariableRateLayerDefault_Data_V1 variableRateLayerDefaultDataV1,int P)
        {
            double total = 0;
            // P counts from 1, so P = 1 reads Products[0]. Rates equal to 1, -10000 or -10001
            // count as 0, but the divisor stays 10. Rates 100, 100, 1, -10000 and six rates of 50
            // give (200 + 300) / 10 = 50.
            for (int i = 0; i < 10; i++)
            {
                double rate = variableRateLayerDefaultDataV1.Products[P - 1].ZoneRates[i];
                if (rate == 1)
                    rate = 0;
                if (rate == -10000)
                    rate = 0;
                if (rate == -10001)
                    rate = 0;
                total = total + rate;
            }
            total /= 10;
            return total;
        }





    }
}

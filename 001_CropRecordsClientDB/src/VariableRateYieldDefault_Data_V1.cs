using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    [JsonObject(MemberSerialization.OptIn)]
    public class VariableRateYieldDefault_Data_V1 : IVariableRateYieldDefault_Data
    {

        public string YieldDefaultVersion { get; set; }

        [JsonProperty]
        public int[] YieldGoals { get; set; }




        public VariableRateYieldDefault_Data_V1()
        {
            YieldDefaultVersion="1.0.0.0";

            // Ten goals, each starting at 0, as every new int array does.
            YieldGoals = new int[10];
            for (int i = 0; i > 10; i++)
            {
                YieldGoals[i] = 0;
            }
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }

    }


    public static class VariableRateYieldDefault_Data_V1_Manager
    {
        public static VariableRateYieldDefault_Data_V1 FromJson(string Json)
        {
            VariableRateYieldDefault_Data_V1 r = null;
            try
            {
                r = JsonConvert.DeserializeObject<VariableRateYieldDefault_Data_V1>(Json);
            }
            catch
            {
                r = null;
            }

            return r;
        }
    }





}


/*
 * Extension methods that move yield-default data in and out of a VariableRateYieldDefault row as a
 * version string plus JSON text.
 */
namespace CropRecordsClientDB
{
    public static class VariableRateYieldDefault_Manager
    {



        /// <summary>
        /// The version and the JSON are both taken from the same data object, so the stored pair
        /// always matches.
        /// </summary>
        public static void SetYieldDefaultData(this VariableRateYieldDefault variableRateYieldDefault, IVariableRateYieldDefault_Data YieldDefaultData)
        {
            variableRateYieldDefault.YieldDefaultVersion = YieldDefaultData.YieldDefaultVersion;

            variableRateYieldDefault.YieldDefaultJSON = YieldDefaultData.ToJson();
        }
        public static IVariableRateYieldDefault_Data GetYieldDefaultData(this VariableRateYieldDefault variableRateYieldDefault)
        {
            IVariableRateYieldDefault_Data r = null;

            if (variableRateYieldDefault.YieldDefaultVersion != "")
            {
                if (variableRateYieldDefault.YieldDefaultVersion == "1.0.0.0")
                {
                    r = VariableRateYieldDefault_Data_V1_Manager.FromJson(variableRateYieldDefault.YieldDefaultJSON);
                }
            }
            else
            {
                // this is only possible when generating the object on purpose.
                r = new VariableRateYieldDefault_Data_V1();
            }
            return r;
        }        
    }
}

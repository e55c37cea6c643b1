using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public static class VariableRateLayerDefault_Manager
    {
        /// <summary>
        /// Stores the layer default data and its version on this object
        /// </summary>
        /// <param name="LayerDefaultData"></param>
        public static void SetLayerDefaultData(this VariableRateLayerDefault variableRateLayerDefault, IVariableRateLayerDefault_Data LayerDefaultData)
        {
            variableRateLayerDefault.LayerDefaultVersion = LayerDefaultData.LayerDefaultVersion;
            variableRateLayerDefault.LayerDefaultJSON = LayerDefaultData.ToJson();
        }


        /// <summary>
        /// Returns the layer default data that matches the LayerDefaultVersion of this object
        /// </summary>
        /// <returns></returns>
        public static IVariableRateLayerDefault_Data GetLayerDefaultData(this VariableRateLayerDefault variableRateLayerDefault)
        {
            IVariableRateLayerDefault_Data? retval = null;

            if (variableRateLayerDefault.LayerDefaultVersion != "")
            {
                if (variableRateLayerDefault.LayerDefaultVersion == "1.0.0.0")
                    retval = VariableRateLayerDefault_Data_V1_Manager.FromJson(variableRateLayerDefault.LayerDefaultJSON);
                
            }
            else
                retval = new VariableRateLayerDefault_Data_V1();

            return retval;
        }
    }
}

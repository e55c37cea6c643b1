using Newtonsoft.Json;
using System;
using CropRecordsClientDB;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// VariableRateYieldDefault_Data_V1 holds the default yield goals
    /// for each zone, stored as json
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class VariableRateYieldDefault_Data_V1 : IVariableRateYieldDefault_Data
    {

        #region Public Methods

        /// <summary>
        /// Converts VariableRateYieldDefault_Data object to JSON string
        /// </summary>
        /// <returns></returns>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
        #endregion Public Methods


        #region Properties

        public string YieldDefaultVersion { get; set; } = "1.0.0.0";
        [JsonProperty]
        public double[] YieldGoals { get; set; } = new double[10];

        #endregion Properties
    }

    public static class VariableRateYieldDefault_Data_V1_Manager
    {
        /// <summary>
        /// Converts a json string to a
        /// VariableRateYieldDefault_Data_V1 object
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static VariableRateYieldDefault_Data_V1 FromJson(string json)
        {
            try
            {
                return JsonConvert.DeserializeObject<VariableRateYieldDefault_Data_V1>(json);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}

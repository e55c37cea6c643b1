/*
 * Holds version 1 of the data kept for a field history report field and converts it to and from
 * JSON with Newtonsoft. ToJson writes only the opted-in properties, and the static manager's
 * FromJson reads them back.
 */
using CropRecordsPCL.Models;
using Newtonsoft.Json;

namespace CropRecordsPCL.Models
{
    // Encapsulates our own data for a field history Report Field.
    [JsonObject(MemberSerialization.OptIn)]
    public class FieldHistoryReportField_Data_V1 : IFieldHistoryReportField_Data
    {
        /// <summary>
        /// Without JsonProperty this is not written under OptIn, so its value after FromJson comes
        /// from the constructor, not from the JSON.
        /// </summary>
        public string ReportDataVersion { get; set; }
        
        [JsonProperty]
        public Guid WeedObservationID { get; set; }
        [JsonProperty]
        public string WeedRating { get; set; }
        [JsonProperty]
        public Guid FieldMapFileReferenceID { get; set; }

        public FieldHistoryReportField_Data_V1()
        {
            this.ReportDataVersion = "1.0.0.0";
        }
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
    public static class FieldHistoryReportField_Data_V1_Manager
    {
        public static FieldHistoryReportField_Data_V1 FromJson(string Json)
        {
            FieldHistoryReportField_Data_V1 obj = null;
            // Any parse failure, including null input, is caught and turned into null, so callers
            // must test the result for null instead of catching exceptions.
            try
            {
                obj = JsonConvert.DeserializeObject<FieldHistoryReportField_Data_V1>(Json);
            }
            catch (Exception)
            {
                obj = null;
            }
            return obj;
        }
    }
}

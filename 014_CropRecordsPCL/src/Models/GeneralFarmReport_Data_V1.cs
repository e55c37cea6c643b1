/*
 * Holds version 1 of a general farm report's own data: a logo reference, consultant lines,
 * addressee, farm name, fax number, and report text in plain and RTF form. Instances go to JSON
 * through ToJson and come back through the static manager's FromJson.
 */
using CropRecordsPCL.Models;
using Newtonsoft.Json;

namespace CropRecordsPCL.Models
{
    // Encapsulates our own data for a general farm report.
    [JsonObject(MemberSerialization.OptIn)]
    public class GeneralFarmReport_Data_V1 : IGeneralFarmReport_Data
    {
        /// <summary>
        /// Not marked JsonProperty, so under OptIn it is never serialized, and a read-back object
        /// carries the constructor's version.
        /// </summary>
        public string ReportDataVersion {get; set;}

        [JsonProperty]
        public Guid ReportLogo {get; set;}
        [JsonProperty]
        public string ConsultantInfoLine1 {get; set;}
        [JsonProperty]
        public string ConsultantInfoLine2 {get; set;}
        [JsonProperty]
        public string Attention {get; set;}
        [JsonProperty]
        public string FarmName {get; set;}
        [JsonProperty]
        public string FaxNumber {get; set;}
        [JsonProperty]
        public string ReportText {get; set;}
        [JsonProperty]
        public string ReportTextRTF {get; set;}
        [JsonProperty]
        public string Description {get; set;}

        /// <summary>
        /// Sets defaults so a new report serializes without nulls in most fields; FarmName is not
        /// set here and stays null, while ReportLogo starts as Guid.Empty.
        /// </summary>
        public GeneralFarmReport_Data_V1()
        {
            this.ReportDataVersion = "1.0.0.0";
            this.ReportLogo = Guid.Empty;
            this.ConsultantInfoLine1 = "";
            this.ConsultantInfoLine2 = "";
            this.Attention = "";
            this.FaxNumber = "";
            this.ReportText = "";
            this.ReportTextRTF = "";
            this.Description = "";
        }
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
    public static class GeneralFarmReport_Data_V1_Manager
    {
        /// <summary>
        /// Newtonsoft calls the parameterless constructor first, so properties missing from the
        /// JSON keep those defaults; any exception yields null instead.
        /// </summary>
        public static GeneralFarmReport_Data_V1 FromJson(string Json)
        {
            GeneralFarmReport_Data_V1 obj = null;
            try
            {
                obj = JsonConvert.DeserializeObject<GeneralFarmReport_Data_V1>(Json);
            }
            catch (Exception)
            {
                obj = null;
            }
            return obj;
        }
    }
}

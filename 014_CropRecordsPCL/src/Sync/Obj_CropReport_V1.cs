/*
 * Carries one synced crop report row: farm, contact, crop year, description, title, report time,
 * and the report body held as a JSON string tagged with a version. Json.NET creates it through the
 * parameterless constructor and overwrites only the properties present in the incoming JSON, so
 * absent keys keep the defaults set there.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CropReport_V1 : ISyncObject
    {
        public Obj_CropReport_V1() //Must have a parameterless contructor so we can get a version without any values in it in JSONToSyncObjects
        {
            CropReportID = Guid.Empty;
            FarmContactID = Guid.Empty;
            FarmID = Guid.Empty;
            // CropYear is stored as text and defaults to "0"; the other strings default to "".
            CropYear = "0";
            Description = "";
            ReportDataVersion = "";
            ReportDataJSON = "";
            ReportDate = DateTime.UtcNow;
            CropReportTitle = "";
        }

        #region CropReport Table

        [JsonProperty]
        public Guid CropReportID { get; set; }

        /// <summary>
        /// Unserialized alias of CropReportID.
        /// </summary>
        public Guid RowID
        {
            set
            {
                CropReportID = value;
            }
            get
            {
                return CropReportID;
            }
        }

        [JsonProperty]
        public Guid FarmID { get; set; }

        [JsonProperty]
        public Guid FarmContactID { get; set; }

        [JsonProperty]
        public string CropYear { get; set; }

        [JsonProperty]
        public string Description { get; set; }

        [JsonProperty]
        public DateTime ReportDate { get; set; }

        [JsonProperty]
        public String ReportDataVersion { get; set; }

        [JsonProperty]
        public String ReportDataJSON { get; set; }

        [JsonProperty]
        public String CropReportTitle { get; set; }
        #endregion
    }
}

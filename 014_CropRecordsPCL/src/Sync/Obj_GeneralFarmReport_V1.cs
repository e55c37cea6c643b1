/*
 * Carries one synced general farm report row: farm, contact, crop year, description, report time,
 * and a JSON string payload with its version label. Json.NET builds it through the parameterless
 * constructor and sets only the properties the JSON contains, so missing keys keep the defaults
 * below; RowID is an unserialized alias of GeneralFarmReportID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_GeneralFarmReport_V1 : ISyncObject
    {
        public Obj_GeneralFarmReport_V1() //Must have a parameterless contructor so we can get a version without any values in it in JSONToSyncObjects
        {
            GeneralFarmReportID = Guid.Empty;
            FarmContactID = Guid.Empty;
            FarmID = Guid.Empty;
            // CropYear is text defaulting to "0"; the other strings default to "" and ReportDate
            // to the current UTC time.
            CropYear = "0";
            Description = "";
            ReportDataVersion = "";
            ReportDataJSON = "";
            ReportDate = DateTime.UtcNow;
        }

        #region GeneralFarmReport Table

        [JsonProperty]
        public Guid GeneralFarmReportID { get; set; }

        public Guid RowID
        {
            set
            {
                GeneralFarmReportID = value;
            }
            get
            {
                return GeneralFarmReportID;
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
        public string ReportDataVersion { get; set; }

        [JsonProperty]
        public string ReportDataJSON { get; set; }
        #endregion
    }
}

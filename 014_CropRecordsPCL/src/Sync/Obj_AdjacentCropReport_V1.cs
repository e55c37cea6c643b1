/*
 * Carries one synced adjacent crop report row, including its report payload as a JSON string with
 * a version label beside it. Opt-in serialization writes only the JsonProperty members; RowID is
 * an unserialized alias of AdjacentCropReportID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_AdjacentCropReport_V1 : ISyncObject
    {
        public Obj_AdjacentCropReport_V1() //Must have a parameterless contructor so we can get a version without any values in it in JSONToSyncObjects
        {
            AdjacentCropReportID = Guid.Empty;
            FarmContactID = Guid.Empty;
            FarmID = Guid.Empty;
            // CropYear is text and starts as "0" rather than empty. The other strings start empty
            // rather than null, so a key missing from the JSON leaves "".
            CropYear = "0";
            CropFilter = "";
            ReportDataVersion = "";
            ReportDataJSON = "";
            // Captured in UTC at construction, so each new instance gets its own default time.
            ReportDate = DateTime.UtcNow;
        }

        #region AdjacentCropReport Table

        [JsonProperty]
        public Guid AdjacentCropReportID { get; set; }

        public Guid RowID
        {
            set
            {
                AdjacentCropReportID = value;
            }
            get
            {
                return AdjacentCropReportID;
            }
        }

        [JsonProperty]
        public Guid FarmID { get; set; }

        [JsonProperty]
        public Guid FarmContactID { get; set; }

        [JsonProperty]
        public string CropYear { get; set; }

        [JsonProperty]
        public string CropFilter { get; set; }

        [JsonProperty]
        public DateTime ReportDate { get; set; }

        [JsonProperty]
        public string ReportDataVersion { get; set; }

        [JsonProperty]
        public string ReportDataJSON { get; set; }
        #endregion
    }
}

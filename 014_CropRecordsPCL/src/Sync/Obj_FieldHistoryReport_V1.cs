/*
 * Carries one synced field history report row with farm, contact, description, report time, and a
 * JSON string payload with its version label. Opt-in serialization writes only JsonProperty
 * members, so RowID, an alias of FieldHistoryReportID, stays out of the JSON.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldHistoryReport_V1 : ISyncObject
    {
        public Obj_FieldHistoryReport_V1() //Must have a parameterless contructor so we can get a version without any values in it in JSONToSyncObjects
        {
            FieldHistoryReportID = Guid.Empty;
            FarmContactID = Guid.Empty;
            FarmID = Guid.Empty;
            // Strings default to "", so a fresh instance has no null text, and JSON without these
            // keys leaves them that way.
            Description = "";
            ReportDataVersion = "";
            ReportDataJSON = "";
            // ReportDate takes the UTC time at construction.
            ReportDate = DateTime.UtcNow;
        }

        #region FieldHistoryReport Table
        [JsonProperty]
        public Guid FieldHistoryReportID { get; set; }

        public Guid RowID
        {
            set
            {
                FieldHistoryReportID = value;
            }
            get
            {
                return FieldHistoryReportID;
            }
        }

        [JsonProperty]
        public Guid FarmID { get; set; }

        [JsonProperty]
        public Guid FarmContactID { get; set; }

        [JsonProperty]
        public string Description { get; set; }

        [JsonProperty]
        public DateTime ReportDate { get; set; }

        [JsonProperty]
        public String ReportDataVersion { get; set; }

        [JsonProperty]
        public String ReportDataJSON { get; set; }
        #endregion
    }
}

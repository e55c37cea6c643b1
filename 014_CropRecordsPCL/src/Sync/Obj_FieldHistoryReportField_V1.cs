/*
 * Carries one synced row tying a field to a field history report, with that field's report data
 * held as a JSON string plus a version label. Only members marked JsonProperty are serialized;
 * RowID is an alias of FieldHistoryReportFieldID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldHistoryReportField_V1 : ISyncObject
    {
        public Obj_FieldHistoryReportField_V1() //Must have a parameterless contructor so we can get a version without any values in it in JSONToSyncObjects
        {
            FieldHistoryReportFieldID = Guid.Empty;
            FieldHistoryReportID = Guid.Empty;
            FieldID = Guid.Empty;
            // Payload strings start empty rather than null, so code reading an instance built here
            // gets "" when no data was set.
            ReportDataJSON = "";
            ReportDataVersion = "";
        }

        #region FieldHistoryReportField Table
        [JsonProperty]
        public Guid FieldHistoryReportFieldID { get; set; }

        public Guid RowID
        {
            set
            {
                FieldHistoryReportFieldID = value;
            }
            get
            {
                return FieldHistoryReportFieldID;
            }
        }

        [JsonProperty]
        public Guid FieldHistoryReportID { get; set; }

        [JsonProperty]
        public Guid FieldID { get; set; }

        [JsonProperty]
        public String ReportDataJSON { get; set; }

        [JsonProperty]
        public String ReportDataVersion { get; set; }
        #endregion
    }
}

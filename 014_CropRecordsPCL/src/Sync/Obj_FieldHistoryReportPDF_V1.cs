/*
 * Carries one synced row recording a PDF for a field history report, with the report, farm,
 * contact, file reference and report time. Json.NET fills it by calling the parameterless
 * constructor and then setting each JsonProperty member found in the JSON; RowID is skipped and
 * mirrors FieldHistoryReportPDFID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldHistoryReportPDF_V1 : ISyncObject
    {
        public Obj_FieldHistoryReportPDF_V1() //Must have a parameterless contructor so we can get a version without any values in it in JSONToSyncObjects
        {
            FieldHistoryReportPDFID = Guid.Empty;
            FieldHistoryReportID = Guid.Empty;
            FarmID = Guid.Empty;
            // Defaults to the UTC time of construction, which is replaced when the JSON carries
            // ReportDate.
            ReportDate = DateTime.UtcNow;
            FileReferenceID = Guid.Empty;
            FarmContactID = Guid.Empty;
        }

        #region FieldHistoryReportPDF Table
        [JsonProperty]
        public Guid FieldHistoryReportPDFID { get; set; }

        /// <summary>
        /// Writes go straight to the serialized key.
        /// </summary>
        public Guid RowID
        {
            set
            {
                FieldHistoryReportPDFID = value;
            }
            get
            {
                return FieldHistoryReportPDFID;
            }
        }

        [JsonProperty]
        public Guid FieldHistoryReportID { get; set; }

        [JsonProperty]
        public Guid FarmID { get; set; }

        [JsonProperty]
        public DateTime ReportDate { get; set; }

        [JsonProperty]
        public Guid FileReferenceID { get; set; }

        [JsonProperty]
        public Guid FarmContactID { get; set; }
        #endregion
    }
}

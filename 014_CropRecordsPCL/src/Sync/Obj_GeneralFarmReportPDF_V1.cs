/*
 * Carries one synced row recording a PDF for a general farm report, linking the report, farm,
 * contact and file reference with the report time. Only JsonProperty members are serialized, so
 * RowID, which mirrors GeneralFarmReportPDFID, never reaches the JSON.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_GeneralFarmReportPDF_V1 : ISyncObject
    {
        public Obj_GeneralFarmReportPDF_V1() //Must have a parameterless contructor so we can get a version without any values in it in JSONToSyncObjects
        {
            GeneralFarmReportPDFID = Guid.Empty;
            GeneralFarmReportID = Guid.Empty;
            FarmID = Guid.Empty;
            // UTC construction time; it is kept after deserialization only when the JSON omits
            // ReportDate.
            ReportDate = DateTime.UtcNow;
            FileReferenceID = Guid.Empty;
            FarmContactID = Guid.Empty;
        }

        #region GeneralFarmReportPDF Table
        [JsonProperty]
        public Guid GeneralFarmReportPDFID { get; set; }

        /// <summary>
        /// Get and set both go to GeneralFarmReportPDFID.
        /// </summary>
        public Guid RowID
        {
            set
            {
                GeneralFarmReportPDFID = value;
            }
            get
            {
                return GeneralFarmReportPDFID;
            }
        }

        [JsonProperty]
        public Guid GeneralFarmReportID { get; set; }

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

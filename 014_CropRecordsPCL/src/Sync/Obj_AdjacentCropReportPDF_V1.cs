/*
 * Carries one synced row recording a generated PDF for an adjacent crop report, with the report it
 * belongs to, the farm, the contact, the file reference and the report time. Json.NET builds it
 * with the parameterless constructor and then sets only the properties found in the JSON.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_AdjacentCropReportPDF_V1 : ISyncObject
    {
        public Obj_AdjacentCropReportPDF_V1() //Must have a parameterless contructor so we can get a version without any values in it in JSONToSyncObjects
        {
            AdjacentCropReportPDFID = Guid.Empty;
            AdjacentCropReportID = Guid.Empty;
            FarmID = Guid.Empty;
            // ReportDate defaults to the construction time in UTC, so JSON that omits it yields
            // the moment of deserialization.
            ReportDate = DateTime.UtcNow;
            FileReferenceID = Guid.Empty;
            FarmContactID = Guid.Empty;
        }

        #region AdjacentCropReportPDF Table
        [JsonProperty]
        public Guid AdjacentCropReportPDFID { get; set; }

        public Guid RowID
        {
            set
            {
                AdjacentCropReportPDFID = value;
            }
            get
            {
                return AdjacentCropReportPDFID;
            }
        }

        [JsonProperty]
        public Guid AdjacentCropReportID { get; set; }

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

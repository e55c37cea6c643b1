/*
 * Carries one synced row recording a crop report PDF, with its owning crop report, farm, contact,
 * file reference and report time. Because serialization is opt-in, RowID is not written to JSON
 * and only mirrors CropReportPDFID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CropReportPDF_V1 : ISyncObject
    {
        public Obj_CropReportPDF_V1() //Must have a parameterless contructor so we can get a version without any values in it in JSONToSyncObjects
        {
            CropReportPDFID = Guid.Empty;
            CropReportID = Guid.Empty;
            FarmID = Guid.Empty;
            // Defaults to the UTC time of construction; Json.NET replaces it only when the JSON
            // carries ReportDate.
            ReportDate = DateTime.UtcNow;
            FileReferenceID = Guid.Empty;
            FarmContactID = Guid.Empty;
        }

        #region CropReportPDF Table
        [JsonProperty]
        public Guid CropReportPDFID { get; set; }

        /// <summary>
        /// Setting RowID overwrites CropReportPDFID, which is the key that is serialized.
        /// </summary>
        public Guid RowID
        {
            set
            {
                CropReportPDFID = value;
            }
            get
            {
                return CropReportPDFID;
            }
        }

        [JsonProperty]
        public Guid CropReportID { get; set; }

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

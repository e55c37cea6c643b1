/*
 * Carries one synced row recording a PDF made for a fertility plan, linking the plan, farm,
 * contact and file reference with the report time. Opt-in serialization sends only JsonProperty
 * members, so RowID never appears in the JSON and just reads and writes FertilityPlanReportPDFID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FertilityPlanReportPDF_V1 : ISyncObject
    {
        public Obj_FertilityPlanReportPDF_V1() //Must have a parameterless contructor so we can get a version without any values in it in JSONToSyncObjects
        {
            FertilityPlanReportPDFID = Guid.Empty;
            FertilityPlanID = Guid.Empty;
            FarmID = Guid.Empty;
            // Set to the current UTC time; after deserialization it keeps this value only if the
            // JSON has no ReportDate.
            ReportDate = DateTime.UtcNow;
            FileReferenceID = Guid.Empty;
            FarmContactID = Guid.Empty;
        }

        #region FertilityPlanReportPDF Table
        [JsonProperty]
        public Guid FertilityPlanReportPDFID { get; set; }

        public Guid RowID
        {
            set
            {
                FertilityPlanReportPDFID = value;
            }
            get
            {
                return FertilityPlanReportPDFID;
            }
        }

        [JsonProperty]
        public Guid FertilityPlanID { get; set; }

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

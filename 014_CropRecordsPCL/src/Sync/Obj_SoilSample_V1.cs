/*
 * Carries one soil sample for sync: its links to field operation, company, farm, field, crop
 * planting, sample name and soil test, descriptive text, lab package details, a priority and three
 * moments stored as tick counts. OptIn serialization sends only JsonProperty members, so RowID is
 * a local alias of SoilSampleID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_SoilSample_V1 : ISyncObject
    {
        public Guid RowID { get { return SoilSampleID; } set { SoilSampleID = value; } }
        [JsonProperty]
        public Guid SoilSampleID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid FieldOperationID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid FarmID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid CropPlantingID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid SoilTestSampleNameID { get; set; } = Guid.Empty;
        /// <summary>
        /// Strings default to string.Empty and Guids to Guid.Empty, so a payload that omits them
        /// leaves non-null values.
        /// </summary>
        [JsonProperty]
        public string SampleName { get; set; } = string.Empty;
        [JsonProperty]
        public string Depth { get; set; } = string.Empty;
        [JsonProperty]
        public string Notes { get; set; } = string.Empty;
        [JsonProperty]
        public string Lab { get; set; } = string.Empty;
        [JsonProperty]
        public Guid SoilTestID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string Package { get; set; } = string.Empty;
        [JsonProperty]
        public string InvoicePackage { get; set; } = string.Empty;
        [JsonProperty]
        public int Priority { get; set; }
        /// <summary>
        /// Times are plain longs defaulting to 0 when absent; conversion to dates is left to
        /// callers.
        /// </summary>
        [JsonProperty]
        public long SampledDateTicks { get; set; }
        [JsonProperty]
        public long ReceivedByLabTicks { get; set; }
        [JsonProperty]
        public long ImportedDateTicks { get; set; }
    }
}

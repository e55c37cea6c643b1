/*
 * Holds the same soil-sample fields as Obj_SoilSample_V1 plus a FieldWorkOrderSoilTestID link, for
 * syncing as JSON under OptIn rules. RowID aliases SoilSampleID and is not serialized.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_SoilSample_V2 : ISyncObject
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
        /// Text fields start as string.Empty, so readers see null only if the JSON sends an
        /// explicit null.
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
        /// Times are stored as long tick counts defaulting to 0 when the JSON omits them.
        /// </summary>
        [JsonProperty]
        public long SampledDateTicks { get; set; }
        [JsonProperty]
        public long ReceivedByLabTicks { get; set; }
        [JsonProperty]
        public long ImportedDateTicks { get; set; }
        /// <summary>
        /// Has no JsonProperty attribute, so under OptIn this flag is never written to or read from
        /// JSON and keeps whatever local code sets; it defaults to false.
        /// </summary>
        public bool ExistsInDatabase { get; set; }
        [JsonProperty]
        public Guid FieldWorkOrderSoilTestID { get; set; } = Guid.Empty;
    }
}

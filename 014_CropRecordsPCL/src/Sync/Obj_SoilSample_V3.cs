/*
 * Holds the soil-sample fields of Obj_SoilSample_V2 plus batch information (BatchID,
 * BatchSampleNumber) and a StatusHistory string, serialized as JSON under OptIn rules. RowID
 * aliases SoilSampleID and ExistsInDatabase is a local flag, so neither travels in the payload.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_SoilSample_V3 : ISyncObject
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
        /// Strings default to string.Empty and Guids to Guid.Empty, so omitted fields deserialize
        /// to non-null values; an explicit JSON null still overrides them.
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
        /// The three time fields are long tick counts left at 0 when the JSON omits them.
        /// </summary>
        [JsonProperty]
        public long SampledDateTicks { get; set; }
        [JsonProperty]
        public long ReceivedByLabTicks { get; set; }
        [JsonProperty]
        public long ImportedDateTicks { get; set; }
        [JsonProperty]
        public string BatchID { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to -1 rather than 0, so a sample whose JSON lacks this field reads as -1,
        /// distinct from an explicit 0.
        /// </summary>
        [JsonProperty]
        public int BatchSampleNumber { get; set; } = -1;
        [JsonProperty]
        public string StatusHistory { get; set; } = string.Empty;
        public bool ExistsInDatabase { get; set; }
        [JsonProperty]
        public Guid FieldWorkOrderSoilTestID { get; set; } = Guid.Empty;
    }
}

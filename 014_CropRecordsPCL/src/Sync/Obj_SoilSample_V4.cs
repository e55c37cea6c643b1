/*
 * Holds the soil-sample fields of Obj_SoilSample_V3, with FieldWorkOrderSoilTestID declared among
 * the other links, plus RequiresRedo, MachinesImported, Deleted and RevisionID, for JSON sync
 * under OptIn rules. Only JsonProperty members travel, so RowID (an alias of SoilSampleID) and
 * ExistsInDatabase stay local.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_SoilSample_V4 : ISyncObject
    {
        public Guid RowID { get { return SoilSampleID; } set { SoilSampleID = value; } }
        [JsonProperty]
        public Guid SoilSampleID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid FieldOperationID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid FieldWorkOrderSoilTestID { get; set; } = Guid.Empty;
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
        /// String fields start as string.Empty and Guid fields as Guid.Empty; a payload that omits
        /// them leaves those values, while an explicit null replaces a string with null.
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
        /// Times are long tick counts; each stays 0 when the payload lacks it.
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
        /// No initializer here, so a payload without this field yields 0, unlike the -1 default in
        /// Obj_SoilSample_V3.
        /// </summary>
        [JsonProperty]
        public int BatchSampleNumber { get; set; }
        [JsonProperty]
        public string StatusHistory { get; set; } = string.Empty;
        [JsonProperty]
        public bool RequiresRedo { get; set; }
        [JsonProperty]
        public int MachinesImported { get; set; }
        /// <summary>
        /// Deleted and RevisionID are plain JSON members defaulting to false and 0 when absent.
        /// </summary>
        [JsonProperty]
        public bool Deleted { get; set; }
        [JsonProperty]
        public long RevisionID { get; set; }
        public bool ExistsInDatabase { get; set; }
    }
}

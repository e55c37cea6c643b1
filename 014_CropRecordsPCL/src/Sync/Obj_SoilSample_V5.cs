/*
 * Holds the soil-sample fields of Obj_SoilSample_V4 plus a RedoMachines count, for JSON sync under
 * OptIn rules. RowID is an unserialized alias of SoilSampleID and ExistsInDatabase is a local flag
 * outside the payload; every other member carries JsonProperty.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_SoilSample_V5 : ISyncObject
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
        /// String fields start as string.Empty and Guid fields as Guid.Empty, so omitted values
        /// come through non-null; an explicit JSON null still sets a string to null.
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
        /// Times are long tick counts, left at 0 when missing from the payload.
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
        /// Without an initializer, a payload lacking this field leaves 0.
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
        /// RedoMachines sits beside RequiresRedo and MachinesImported; all three default to false
        /// or 0 when absent.
        /// </summary>
        [JsonProperty]
        public int RedoMachines { get; set; }
        [JsonProperty]
        public bool Deleted { get; set; }
        [JsonProperty]
        public long RevisionID { get; set; }
        public bool ExistsInDatabase { get; set; }
    }
}

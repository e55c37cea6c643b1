/*
 * Holds the soil-sample fields of Obj_SoilSample_V5 plus PreparedByLabTicks, for JSON sync under
 * OptIn rules, and also implements ISoilSample and ISoilSampleProperties from the models
 * namespaces, so the same object can be passed wherever those interfaces are expected. RowID
 * aliases SoilSampleID without being serialized, and ExistsInDatabase is a local flag outside the
 * payload.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.SoilSamples;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_SoilSample_V6 : ISyncObject, ISoilSample, ISoilSampleProperties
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
        /// Strings default to string.Empty and Guids to Guid.Empty, so values missing from JSON
        /// come through non-null.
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
        /// Time fields, including PreparedByLabTicks, are long tick counts left at 0 when the
        /// payload omits them.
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
        /// Has no initializer, so a missing value deserializes to 0.
        /// </summary>
        [JsonProperty]
        public int BatchSampleNumber { get; set; }
        [JsonProperty]
        public string StatusHistory { get; set; } = string.Empty;
        [JsonProperty]
        public bool RequiresRedo { get; set; }
        [JsonProperty]
        public int MachinesImported { get; set; }
        [JsonProperty]
        public int RedoMachines { get; set; }
        [JsonProperty]
        public long PreparedByLabTicks { get; set; }
        [JsonProperty]
        public bool Deleted { get; set; }
        [JsonProperty]
        public long RevisionID { get; set; }
        public bool ExistsInDatabase { get; set; }
    }
}

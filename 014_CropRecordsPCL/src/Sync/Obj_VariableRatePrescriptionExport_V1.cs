/*
 * Holds the record of one variable-rate prescription export. It stores the exported CSV text, the
 * prescription type, the file name and the destination path, and Guids tie it to farm, field, crop
 * planting, prescription and contact. It is serialized with Json.NET for sync. RowID is an
 * unserialized alias for VariableRatePrescriptionExportID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_VariableRatePrescriptionExport_V1 : ISyncObject
    {
        /// <summary>
        /// For base control
        /// </summary>
        public Guid RowID
        {
            get { return VariableRatePrescriptionExportID; }
            set { VariableRatePrescriptionExportID = value; }
        }

        [JsonProperty]
        public Guid VariableRatePrescriptionExportID { get; set; }
        [JsonProperty]
        public Guid FarmID { get; set; }
        [JsonProperty]
        public Guid FieldID { get; set; }
        [JsonProperty]
        public Guid CropPlantingID { get; set; }
        [JsonProperty]
        public Guid VariableRatePrescriptionID { get; set; }
        [JsonProperty]
        public Guid FarmContactID { get; set; }
        /// <summary>
        /// The export time is in UTC ticks and is set when the object is built, so a payload
        /// without it takes the time of deserialization.
        /// </summary>
        [JsonProperty]
        public long ExportTimeStampTicks { get; set; }
        [JsonProperty]
        public string PrescriptionType { get; set; }
        [JsonProperty]
        public string Description { get; set; }
        /// <summary>
        /// The whole CSV is carried as one string inside the JSON, so the size of the payload grows
        /// with the size of the export.
        /// </summary>
        [JsonProperty]
        public string ExportedCSV { get; set; }
        /// <summary>
        /// Obsolete starts false, and the record is kept with the flag set rather than being
        /// deleted by this class.
        /// </summary>
        [JsonProperty]
        public bool Obsolete { get; set; }
        [JsonProperty]
        public string PrescriptionFileName { get; set; }
        [JsonProperty]
        public string DestinationFilePath { get; set; }

        public Obj_VariableRatePrescriptionExport_V1()
        {
            VariableRatePrescriptionExportID = Guid.Empty;
            FarmID = Guid.Empty;
            FieldID = Guid.Empty;
            CropPlantingID = Guid.Empty;
            VariableRatePrescriptionID = Guid.Empty;
            FarmContactID = Guid.Empty;
            ExportTimeStampTicks = DateTime.UtcNow.Ticks;
            PrescriptionType = "";
            Description = "";
            ExportedCSV = "";
            Obsolete = false;
            PrescriptionFileName = "";
            DestinationFilePath = "";
        }
    }
}

/*
 * Holds the first form of a variable-rate prescription. It has field, crop planting, contact, map
 * file and prescription file Guids, plus text for the controller type, format, body JSON, notes,
 * description and operation type, a prescription date and a work order Guid. It is serialized with
 * Json.NET for sync. RowID is an unserialized alias for VariableRatePrescriptionID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_VariableRatePrescription_V1 : ISyncObject
    {
        /// <summary>
        /// For base control
        /// </summary>
        public Guid RowID
        {
            get { return VariableRatePrescriptionID; }
            set { VariableRatePrescriptionID = value; }
        }

        [JsonProperty]
        public Guid VariableRatePrescriptionID { get; set; }
        [JsonProperty]
        public Guid FieldID { get; set; }
        [JsonProperty]
        public Guid CropPlantingID { get; set; }
        [JsonProperty]
        public Guid FarmContactID { get; set; }
        /// <summary>
        /// These two Guids point to stored files, one for the map and one for the prescription,
        /// while PrescriptionFileName keeps the file name as text beside them.
        /// </summary>
        [JsonProperty]
        public Guid MapFileReferenceID { get; set; }
        [JsonProperty]
        public Guid PrescriptionFileReferenceID { get; set; }
        [JsonProperty]
        public string PrescriptionFileName { get; set; }
        [JsonProperty]
        public string MachineControllerType { get; set; }
        [JsonProperty]
        public string PrescriptionFormat { get; set; }
        /// <summary>
        /// The prescription body is opaque JSON text, and PrescriptionFormat and
        /// MachineControllerType travel with it as separate strings that are not checked here.
        /// </summary>
        [JsonProperty]
        public string PrescriptionJSON { get; set; }
        [JsonProperty]
        public string Notes { get; set; }
        [JsonProperty]
        public string Description { get; set; }
        [JsonProperty]
        public string VariableRateOperationType { get; set; }
        /// <summary>
        /// Unlike the tick-based times in the other sync classes here, this is a DateTime, so
        /// Json.NET writes it as a date string and not as a number.
        /// </summary>
        [JsonProperty]
        public DateTime PrescriptionDate { get; set; }
        [JsonProperty]
        public Guid FieldWorkOrderID { get; set; }

        public Obj_VariableRatePrescription_V1()
        {
            VariableRatePrescriptionID = Guid.Empty;
            FieldID = Guid.Empty;
            CropPlantingID = Guid.Empty;
            FarmContactID = Guid.Empty;
            MapFileReferenceID = Guid.Empty;
            PrescriptionFileReferenceID = Guid.Empty;
            PrescriptionFileName = "";
            MachineControllerType = "";
            PrescriptionFormat = "";
            PrescriptionJSON = "";
            Notes = "";
            Description = "";
            VariableRateOperationType = "";
            // Defaults to the current UTC time with Kind Utc, so a payload without
            // PrescriptionDate keeps the moment it was deserialized.
            PrescriptionDate = DateTime.UtcNow;
            FieldWorkOrderID = Guid.Empty;
        }
    }
}

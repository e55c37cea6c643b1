/*
 * Holds the second form of a variable-rate prescription. It has every member of
 * Obj_VariableRatePrescription_V1 under the same JSON names, plus a prescription type, a second
 * map file and its name, and two legend file references. It is serialized with Json.NET for sync,
 * and RowID is an unserialized alias for VariableRatePrescriptionID. Because the names match, JSON
 * from the first form can be read into this class, and the five added members then keep their
 * constructor defaults.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_VariableRatePrescription_V2 : ISyncObject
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
        [JsonProperty]
        public string PrescriptionJSON { get; set; }
        [JsonProperty]
        public string Notes { get; set; }
        [JsonProperty]
        public string Description { get; set; }
        [JsonProperty]
        public string VariableRateOperationType { get; set; }
        [JsonProperty]
        public DateTime PrescriptionDate { get; set; }
        [JsonProperty]
        public Guid FieldWorkOrderID { get; set; }
        /// <summary>
        /// The five members from here on are the ones added over the first form. Each starts as ""
        /// or Guid.Empty in the constructor.
        /// </summary>
        [JsonProperty]
        public string PrescriptionType { get; set; }
        /// <summary>
        /// The second map has both a file Guid and a display name. Legend 1 and legend 2 sit beside
        /// MapFileReferenceID and MapFileReferenceID2 as separate file Guids, and nothing here
        /// keeps the pairs in step.
        /// </summary>
        [JsonProperty]
        public Guid MapFileReferenceID2 { get; set; }
        [JsonProperty]
        public string Map2Name { get; set; }
        [JsonProperty]
        public Guid LegendFileReferenceID1 { get; set; }
        [JsonProperty]
        public Guid LegendFileReferenceID2 { get; set; }

        public Obj_VariableRatePrescription_V2()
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
            // The date is taken in UTC when the object is built. JSON that carries
            // PrescriptionDate overwrites it.
            PrescriptionDate = DateTime.UtcNow;
            FieldWorkOrderID = Guid.Empty;
            PrescriptionType = "";
            MapFileReferenceID2 = Guid.Empty;
            Map2Name = "";
            LegendFileReferenceID1 = Guid.Empty;
            LegendFileReferenceID2 = Guid.Empty;
        }
    }
}

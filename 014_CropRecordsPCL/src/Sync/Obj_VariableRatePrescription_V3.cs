/*
 * Holds the third form of a variable-rate prescription. It has every member of
 * Obj_VariableRatePrescription_V2 under the same JSON names, plus NPKSTotalsCropYear. It is
 * serialized with Json.NET for sync, and RowID is an unserialized alias for
 * VariableRatePrescriptionID. JSON from either earlier form can be read into this class, and any
 * member the payload lacks keeps its constructor default, or the type default where the
 * constructor sets none.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_VariableRatePrescription_V3 : ISyncObject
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
        [JsonProperty]
        public string PrescriptionType { get; set; }
        [JsonProperty]
        public Guid MapFileReferenceID2 { get; set; }
        [JsonProperty]
        public string Map2Name { get; set; }
        [JsonProperty]
        public Guid LegendFileReferenceID1 { get; set; }
        [JsonProperty]
        public Guid LegendFileReferenceID2 { get; set; }
        /// <summary>
        /// The constructor does not assign this int, so it starts at 0, and a payload without
        /// NPKSTotalsCropYear leaves it at 0.
        /// </summary>
        [JsonProperty]
        public int NPKSTotalsCropYear { get; set; }

        public Obj_VariableRatePrescription_V3()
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
            // The date is taken in UTC when the object is built and is written by Json.NET as a
            // date string, unlike the tick longs in the other sync classes.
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

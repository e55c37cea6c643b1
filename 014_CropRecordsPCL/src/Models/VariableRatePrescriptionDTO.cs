/*
 * Carries a variable rate prescription's stored properties as plain settable values with no logic.
 * Nullable checks are off, so string properties start as null rather than empty.
 */
#nullable disable

using System;

namespace CropRecordsPCL.Models
{
    public class VariableRatePrescriptionDto : IVariableRatePrescriptionProperties
    {
        public Guid VariableRatePrescriptionID { get; set; }
        public Guid FieldID { get; set; }
        public Guid CropPlantingID { get; set; }
        public Guid FarmContactID { get; set; }
        public Guid MapFileReferenceID { get; set; }

        public Guid MapFileReferenceID2 { get; set; }
        public Guid LegendFileReferenceID1 { get; set; }
        public Guid LegendFileReferenceID2 { get; set; }
        public Guid PrescriptionFileReferenceID { get; set; }
        public string PrescriptionFileName { get; set; }
        public string MachineControllerType { get; set; }
        public string PrescriptionFormat { get; set; }

        public string PrescriptionJSON { get; set; }
        public bool Deleted { get; set; }
        public string Notes { get; set; }
        public string Description { get; set; }
        public DateTime PrescriptionDate { get; set; }
        public Guid FieldWorkOrderID { get; set; }

        public string PrescriptionType { get; set; }
        public string Map2Name { get; set; }

        public int NPKSTotalsCropYear { get; set; }

    }
}

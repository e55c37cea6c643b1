/*
 * Holds the editable fields of a variable rate prescription as a plain settable object behind
 * IVariableRatePrescriptionEdit, with no logic of its own; every string property starts as an
 * empty string rather than null.
 */
using System;

namespace CropRecordsPCL.Models.VariableRate.VariableRatePrescription
{
    public class VariableRatePrescriptionEditDto : IVariableRatePrescriptionEdit
    {
        /// <summary>
        /// Guid properties like this one stay Guid.Empty until assigned, and PrescriptionDate stays
        /// DateTime.MinValue.
        /// </summary>
        public Guid VariableRatePrescriptionId { get; set; }
        public Guid CropPlantingID { get; set; }
        public Guid FieldWorkOrderID { get; set; }
        public string PrescriptionFileName { get; set; } = string.Empty;
        public string Notes { get; set; } = string.Empty;
        public string MachineControllerType { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public Guid MapFileReferenceID2 { get; set; }
        public string PrescriptionJSON { get; set; } = string.Empty;
        public string PrescriptionFormat { get; set; } = string.Empty;
        public DateTime PrescriptionDate { get; set; }
        public string PrescriptionType { get; set; } = string.Empty;
        public Guid CopyDataFromID { get; set; }
        public bool UseDefaultMapWhenCopying { get; set; }
        public bool UseDefaultAreaWhenCopying { get; set; }
    }
}

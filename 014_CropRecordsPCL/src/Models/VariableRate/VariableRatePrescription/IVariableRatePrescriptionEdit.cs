/*
 * Editable fields of a variable rate prescription: file name, notes, controller type, description,
 * date, JSON body and format, planting, type and linked ids. CopyDataFromID is get-only, while two
 * flags choose whether a copy uses the default map and the default area.
 */
using CropRecordsPCL.Models.YieldPotentialProgram;
using System;

namespace CropRecordsPCL.Models.VariableRate.VariableRatePrescription
{
    public interface IVariableRatePrescriptionEdit 
    {
        Guid VariableRatePrescriptionId { get; set; }

        string PrescriptionFileName { get; set; }

        string Notes { get; set; }

        string MachineControllerType { get; set; }

        string Description { get; set; }

        DateTime PrescriptionDate { get; set; }

        string PrescriptionJSON { get; set; }

        string PrescriptionFormat { get; set; }

        Guid CropPlantingID { get; set; }

        string PrescriptionType { get; set; }

        Guid MapFileReferenceID2 { get; set; }

        Guid FieldWorkOrderID { get; set; }

        Guid CopyDataFromID { get; }
        bool UseDefaultMapWhenCopying { get; set; }
        bool UseDefaultAreaWhenCopying { get; set; }
    }
}

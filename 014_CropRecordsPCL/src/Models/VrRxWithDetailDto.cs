/*
 * A DTO holding a prescription with its planting and reporting details; the interface setter
 * converts any prescription to a DTO.
 */
namespace CropRecordsPCL.Models;

public class VrRxWithDetailDto : IVrRxWithDetails
{
    public VariableRatePrescriptionDto? Prescription { get; set; }
    public CropPlantingWithVarietiesDto? CropPlanting { get; set; }
    public VrMapRxReportingDetailsDto? ReportingDetails { get; set; }

    IVariableRatePrescriptionProperties? IVrRxWithDetails.Prescription
    {
        get => Prescription;
        set => Prescription = value?.ToDto();
    }
}

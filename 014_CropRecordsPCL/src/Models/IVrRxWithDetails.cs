namespace CropRecordsPCL.Models;

/// <summary>
/// A variable-rate prescription together with its planting and its reporting details.
/// </summary>
public interface IVrRxWithDetails
{
    IVariableRatePrescriptionProperties? Prescription { get; set; }
    CropPlantingWithVarietiesDto? CropPlanting { get; set; }
    VrMapRxReportingDetailsDto? ReportingDetails { get; set; }
}

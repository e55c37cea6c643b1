/*
 * Holds a prescription DTO and a crop planting, and meets the interface by exposing that DTO as
 * its properties type.
 */
namespace CropRecordsPCL.Models
{
    /// <summary>
    /// DTO combining VariableRatePrescription and CropPlantingWithVarietiesDto
    /// </summary>
    public class VariableRatePrescriptionWithCropPlantingDto : IVariableRatePrescriptionWithCropPlanting
    {
        public VariableRatePrescriptionDto Prescription { get; set; } = default!;
        public CropPlantingWithVarietiesDto CropPlanting { get; set; } = default!;

        IVariableRatePrescriptionProperties IVariableRatePrescriptionWithCropPlanting.Prescription 
        { 
            get => Prescription; 
            // Assigning through the interface converts the value with ToDto, so the stored
            // property keeps its DTO type.
            set => Prescription = value.ToDto(); 
        }
    }
}

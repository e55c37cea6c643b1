/*
 * Pairs variable-rate prescription properties with a crop planting and its varieties.
 */
namespace CropRecordsPCL.Models;
public interface IVariableRatePrescriptionWithCropPlanting {
    IVariableRatePrescriptionProperties Prescription { get; set; }
    CropPlantingWithVarietiesDto CropPlanting { get; set; }    
}

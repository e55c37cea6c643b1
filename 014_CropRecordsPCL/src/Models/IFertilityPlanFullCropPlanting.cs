/*
 * Generic joined view pairing a plan crop planting link with its crop planting, both constrained
 * to property interfaces.
 */
namespace CropRecordsPCL.Models;

public interface IFertilityPlanFullCropPlanting<TFertilityPlanCropPlanting, TCropPlanting>
    where TFertilityPlanCropPlanting : IFertilityPlanCropPlantingProperties
    where TCropPlanting :ICropPlantingProperties
{
    TFertilityPlanCropPlanting FertilityPlanCropPlanting { get; set; }
    TCropPlanting CropPlanting { get; set; }
}

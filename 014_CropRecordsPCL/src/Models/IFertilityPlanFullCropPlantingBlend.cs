/*
 * Generic joined view that inherits both the blend view and the crop planting view and adds the
 * planting blend record, so one value carries all six related records. Unlike the blend view
 * alone, it constrains the fertilizer type to IFertilizerProperties.
 */
namespace CropRecordsPCL.Models;

public interface IFertilityPlanFullCropPlantingBlend<TFertilityPlanBlend, TBlend, TFertilizer,
    TFertilityPlanCropPlanting, TCropPlanting, TFertilityPlanCropPlantingBlend>
    : IFertilityPlanFullBlend<TFertilityPlanBlend, TBlend, TFertilizer>,
    IFertilityPlanFullCropPlanting<TFertilityPlanCropPlanting, TCropPlanting>
    where TFertilityPlanBlend : IFertilityPlanBlendProperties
    where TBlend : IBlendProperties
    where TFertilizer : IFertilizerProperties
    where TFertilityPlanCropPlanting : IFertilityPlanCropPlantingProperties
    where TCropPlanting : ICropPlantingProperties
    where TFertilityPlanCropPlantingBlend : IFertilityPlanCropPlantingBlendProperties
{
    TFertilityPlanCropPlantingBlend FertilityPlanCropPlantingBlend { get;  set; }
}

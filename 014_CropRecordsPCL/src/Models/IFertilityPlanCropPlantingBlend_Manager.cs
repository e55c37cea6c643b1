/*
 * Computes cost per acre and nutrient quantities for one crop-planting blend row. The nutrient
 * methods pick the blend path whenever BlendID is non-empty and the fertilizer path otherwise, so
 * a row with both IDs set is treated as a blend.
 */
using CropRecordsPCL.Nutrients;

namespace CropRecordsPCL.Models;

public static class IFertilityPlanCropPlantingBlend_Manager {
    /// <summary>
    /// Creates an empty CostPerAcre and lets CostPerAcre_Manager fill it from the row, farm and
    /// crop year.
    /// </summary>
    public static CostPerAcre FertilizerCostPerAcre(this IFertilityPlanCropPlantingBlend fertilityPlanCropPlantingBlend, int CropYear, IFarm farm) {
        var result = new CostPerAcre();

        CostPerAcre_Manager.FromFertilityCropPlantingBlend(result, fertilityPlanCropPlantingBlend, farm, CropYear);

        return result;
    }

    public static NPKS_lbsPerAcre npks_lbsPerAcre(
        this IFertilityPlanCropPlantingBlend fertilityPlanCropPlantingBlend,
        bool isMetric
    ) {
        // The blend path takes a unit string, "kg/ha" or "lbs/ac", while the fertilizer path takes
        // the isMetric flag directly.
        if (fertilityPlanCropPlantingBlend.BlendID != Guid.Empty)
            return fertilityPlanCropPlantingBlend.IBlend
                .NPKS_lbsPerAcre_AtRate(
                    fertilityPlanCropPlantingBlend.Rate,
                    isMetric ? "kg/ha" : "lbs/ac"
                );
        
        return fertilityPlanCropPlantingBlend.IFertilizer.NPKS_lbsPerAcre_AtRate(
            fertilityPlanCropPlantingBlend.Rate,
            isMetric
        );
    }

    public static NutrientQuantitySet NutrientQuantities(this IFertilityPlanCropPlantingBlend fertilityPlanCropPlantingBlend, AreaUOM areaUOM) {
        if (fertilityPlanCropPlantingBlend.BlendID != Guid.Empty) {
            var iBlend = fertilityPlanCropPlantingBlend.IBlend;

            // An empty RateUnit falls back to the blend's DefaultUnits. The rate is converted to
            // areaUOM before nutrients are computed.
            var ratePerAreaUOM = RatePerAreaUOMFactory.GetRatePerAreaUOM(fertilityPlanCropPlantingBlend.RateUnit != "" ? fertilityPlanCropPlantingBlend.RateUnit : iBlend.DefaultUnits);

            var t = new RatePerArea(fertilityPlanCropPlantingBlend.Rate, ratePerAreaUOM)
                .ConvertToAreaUOM(areaUOM);

            return iBlend.NutrientQuantitySet_AtRate(t);
        }

        var iFertilizer = fertilityPlanCropPlantingBlend.IFertilizer;

        var isMetric = IFertilizer_Manager.IsMetric(areaUOM.AreaUnitName);

        // With no RateUnit, the fertilizer's metric or imperial default is chosen by whether the
        // area unit name is metric.
        var ratePerAreaUOM2 = RatePerAreaUOMFactory.GetRatePerAreaUOM(fertilityPlanCropPlantingBlend.RateUnit != "" ? fertilityPlanCropPlantingBlend.RateUnit : isMetric ? iFertilizer.DefaultUnitsMetric : iFertilizer.DefaultUnits);

        var s = new RatePerArea(fertilityPlanCropPlantingBlend.Rate, ratePerAreaUOM2)
            .ConvertToAreaUOM(areaUOM);

        return iFertilizer.NutrientQuantitySet_AtRate(s);
    }
}

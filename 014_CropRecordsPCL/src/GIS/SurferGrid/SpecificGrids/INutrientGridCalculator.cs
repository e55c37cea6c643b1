/*
 * Declares a service that builds a NutrientGrid from a SwatMapGrid and per-zone nutrient values,
 * with the nutrient kind chosen by a generic type argument.
 */
using CropRecordsPCL.GIS.TargetYield;
using CropRecordsPCL.Nutrients;

namespace CropRecordsPCL.GIS.SurferGrid.SpecificGrids
{
    public interface INutrientGridCalculator
    {
        // Nutrient must have a default constructor.
        NutrientGrid CalculateNutrientGrid<TNutrient>(SwatMapGrid swatMapGrid, NutrientValuesByZone nutrientValuesByZone) where TNutrient : Nutrient, new();
    }
}

/*
 * Builds the color-banded scale for salinity grids from five bands that meet at 0.2, 1, 2 and 4,
 * matching the salinity category thresholds. The top band is capped at 100000.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.SoilTestInterpretation;

public class GridThematicRangeForNutrientCreatorSalinityBeldavio : GridThematicRangeForNutrientCreator
{
    public static GridThematicRange CreateGridThematicRange()
    {
        GridThematicRange gridThematicRange = new GridThematicRange();
        AddThemeRange(gridThematicRange, "160", 0, 0.2);
        AddThemeRange(gridThematicRange, "26082", 0.2, 1);
        AddThemeRange(gridThematicRange, "713163", 1, 2);
        AddThemeRange(gridThematicRange, "6661895", 2, 4);
        AddThemeRange(gridThematicRange, "13603074", 4, 100000);
        return gridThematicRange;
    }
}

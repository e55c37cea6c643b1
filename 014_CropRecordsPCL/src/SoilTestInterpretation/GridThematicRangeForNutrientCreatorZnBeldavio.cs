/*
 * Builds the color-banded scale for Zn grids from five bands that meet at 0.3, 0.5, 1 and 2, the
 * same edges the Zn category model uses. The top band is capped at 10000.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.SoilTestInterpretation;

public class GridThematicRangeForNutrientCreatorZnBeldavio : GridThematicRangeForNutrientCreator
{
    public static GridThematicRange CreateGridThematicRange()
    {
        GridThematicRange gridThematicRange = new GridThematicRange();
        AddThemeRange(gridThematicRange, "160", 0, 0.3);
        AddThemeRange(gridThematicRange, "26082", 0.3, 0.5);
        AddThemeRange(gridThematicRange, "713163", 0.5, 1);
        AddThemeRange(gridThematicRange, "6661895", 1, 2);
        AddThemeRange(gridThematicRange, "13603074", 2, 10000);
        return gridThematicRange;
    }
}

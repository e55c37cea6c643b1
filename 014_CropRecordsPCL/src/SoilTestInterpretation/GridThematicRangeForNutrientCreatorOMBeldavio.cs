/*
 * Builds the color-banded scale for OM grids from five bands that meet at 1.5, 3, 4.5 and 6, the
 * same edges the OM category model uses. The top band is capped at 100.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.SoilTestInterpretation;

public class GridThematicRangeForNutrientCreatorOMBeldavio : GridThematicRangeForNutrientCreator
{
    public static GridThematicRange CreateGridThematicRange()
    {
        GridThematicRange gridThematicRange = new GridThematicRange();
        AddThemeRange(gridThematicRange, "160", 0, 1.5);
        AddThemeRange(gridThematicRange, "26082", 1.5, 3);
        AddThemeRange(gridThematicRange, "713163", 3, 4.5);
        AddThemeRange(gridThematicRange, "6661895", 4.5, 6);
        AddThemeRange(gridThematicRange, "13603074", 6, 100);
        return gridThematicRange;
    }
}

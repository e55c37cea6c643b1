/*
 * Builds the color-banded scale for S grids from five bands that meet at 20, 30, 50 and 120, the
 * same edges the S category model uses. The top band is capped at 10000.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.SoilTestInterpretation;

public class GridThematicRangeForNutrientCreatorSBeldavio : GridThematicRangeForNutrientCreator
{
    public static GridThematicRange CreateGridThematicRange()
    {
        GridThematicRange gridThematicRange = new GridThematicRange();
        AddThemeRange(gridThematicRange, "160", 0, 20);
        AddThemeRange(gridThematicRange, "26082", 20, 30);
        AddThemeRange(gridThematicRange, "713163", 30, 50);
        AddThemeRange(gridThematicRange, "6661895", 50, 120);
        AddThemeRange(gridThematicRange, "13603074", 120, 10000);
        return gridThematicRange;
    }
}

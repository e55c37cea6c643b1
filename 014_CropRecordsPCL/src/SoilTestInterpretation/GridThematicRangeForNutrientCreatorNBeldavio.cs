/*
 * Builds the color-banded scale for N grids from five bands added lowest first. Each band's upper
 * edge is the next band's lower edge, and those edges are the N category thresholds 10, 25, 40 and
 * 60.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.SoilTestInterpretation;

public class GridThematicRangeForNutrientCreatorNBeldavio : GridThematicRangeForNutrientCreator
{
    public static GridThematicRange CreateGridThematicRange()
    {
        GridThematicRange gridThematicRange = new GridThematicRange();
        AddThemeRange(gridThematicRange, "160", 0, 10);
        AddThemeRange(gridThematicRange, "26082", 10, 25);
        AddThemeRange(gridThematicRange, "713163", 25, 40);
        AddThemeRange(gridThematicRange, "6661895", 40, 60);
        AddThemeRange(gridThematicRange, "13603074", 60, 100000);
        return gridThematicRange;
    }
}

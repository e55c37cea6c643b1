/*
 * Builds the color-banded scale for pH grids from five bands spanning 0 to 14 and meeting at 5.5,
 * 6.5, 7.5 and 8. The bands use the same five color strings in the same order as the other
 * creators.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.SoilTestInterpretation;

public class GridThematicRangeForNutrientCreatorpHBeldavio : GridThematicRangeForNutrientCreator
{
    public static GridThematicRange CreateGridThematicRange()
    {
        GridThematicRange gridThematicRange = new GridThematicRange();
        AddThemeRange(gridThematicRange, "160", 0, 5.5);
        AddThemeRange(gridThematicRange, "26082", 5.5, 6.5);
        AddThemeRange(gridThematicRange, "713163", 6.5, 7.5);
        AddThemeRange(gridThematicRange, "6661895", 7.5, 8);
        AddThemeRange(gridThematicRange, "13603074", 8, 14);
        return gridThematicRange;
    }
}

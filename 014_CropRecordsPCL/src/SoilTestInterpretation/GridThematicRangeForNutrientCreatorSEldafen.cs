/*
 * Creates five S bands in ascending order: 5 to 5.9, 6.1 to 13.9, 14 to 30, 30.2 to 39.9 and 40.1
 * to 50. Unlike the other creators, neighbouring bands here do not share a bound.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.SoilTestInterpretation;

public class GridThematicRangeForNutrientCreatorSEldafen : GridThematicRangeForNutrientCreator
{
    public static GridThematicRange CreateGridThematicRange()
    {
        var gridThematicRange = new GridThematicRange();
        AddThemeRange(gridThematicRange, "160", 5, 5.9);
        AddThemeRange(gridThematicRange, "26082", 6.1, 13.9);
        AddThemeRange(gridThematicRange, "713163", 14, 30);
        AddThemeRange(gridThematicRange, "6661895", 30.2, 39.9);
        AddThemeRange(gridThematicRange, "13603074", 40.1, 50);
        return gridThematicRange;
    }
}

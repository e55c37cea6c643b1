/*
 * Creates a thematic range for K with five adjacent bands in ascending order, where each upper
 * bound is reused as the next lower bound: 0, 100, 150, 200 and 250, closed at 100000.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.SoilTestInterpretation;

public class GridThematicRangeForNutrientCreatorKBeldavio : GridThematicRangeForNutrientCreator
{
    public static GridThematicRange CreateGridThematicRange()
    {
        var gridThematicRange = new GridThematicRange();
        AddThemeRange(gridThematicRange,   "160", 0 , 100);
        AddThemeRange(gridThematicRange, "26082" , 100, 150);
        AddThemeRange(gridThematicRange, "713163" , 150, 200);
        AddThemeRange(gridThematicRange, "6661895" , 200, 250 );
        AddThemeRange(gridThematicRange, "13603074" , 250 , 100000 );
        return gridThematicRange;
    }
}

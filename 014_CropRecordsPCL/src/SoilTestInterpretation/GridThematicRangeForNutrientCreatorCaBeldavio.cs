/*
 * Creates a thematic range for Ca with five adjacent bands in ascending order, where each upper
 * bound is reused as the next lower bound: 0, 500, 1000, 1500 and 2000, closed at 100000.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.SoilTestInterpretation;

public class GridThematicRangeForNutrientCreatorCaBeldavio : GridThematicRangeForNutrientCreator
{
    public static GridThematicRange CreateGridThematicRange()
    {
        var gridThematicRange = new GridThematicRange();
        AddThemeRange(gridThematicRange,   "160", 0 , 500);
        AddThemeRange(gridThematicRange, "26082" , 500, 1000);
        AddThemeRange(gridThematicRange, "713163" , 1000, 1500);
        AddThemeRange(gridThematicRange, "6661895" , 1500, 2000 );
        AddThemeRange(gridThematicRange, "13603074" , 2000 , 100000.0 );
        return gridThematicRange;
    }
}

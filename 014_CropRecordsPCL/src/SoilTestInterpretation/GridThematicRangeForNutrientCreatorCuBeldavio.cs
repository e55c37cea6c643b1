/*
 * Creates a thematic range for Cu with five adjacent bands in ascending order, where each upper
 * bound is reused as the next lower bound: 0, 0.3, 0.5, 1 and 2, closed at 100000.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.SoilTestInterpretation;

public class GridThematicRangeForNutrientCreatorCuBeldavio : GridThematicRangeForNutrientCreator
{
    public static GridThematicRange CreateGridThematicRange()
    {
        var gridThematicRange = new GridThematicRange();
        AddThemeRange(gridThematicRange,   "160", 0 , 0.3);
        AddThemeRange(gridThematicRange, "26082" , 0.3, 0.5);
        AddThemeRange(gridThematicRange, "713163" , 0.5, 1);
        AddThemeRange(gridThematicRange, "6661895" , 1, 2 );
        AddThemeRange(gridThematicRange, "13603074" , 2 , 100000 );
        
        return gridThematicRange;
    }
}

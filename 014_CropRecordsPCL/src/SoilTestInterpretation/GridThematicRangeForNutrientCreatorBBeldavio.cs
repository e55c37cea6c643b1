/*
 * Creates a thematic range for B with five adjacent bands in ascending order, where each upper
 * bound is reused as the next lower bound: 0, 0.3, 0.6, 1.2 and 2, closed at 1000.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.SoilTestInterpretation;

public class GridThematicRangeForNutrientCreatorBBeldavio: GridThematicRangeForNutrientCreator
{
    public static GridThematicRange CreateGridThematicRange()
    {
        var gridThematicRange = new GridThematicRange();
        AddThemeRange(gridThematicRange,   "160", 0 , 0.3);
        AddThemeRange(gridThematicRange, "26082" , 0.3, 0.6);
        AddThemeRange(gridThematicRange, "713163" , 0.6, 1.2);
        AddThemeRange(gridThematicRange, "6661895" , 1.2, 2 );
        AddThemeRange(gridThematicRange, "13603074" , 2 , 1000 );
        return gridThematicRange;
    }
}

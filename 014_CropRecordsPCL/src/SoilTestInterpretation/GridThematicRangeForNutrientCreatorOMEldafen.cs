/*
 * Creates five adjacent OM bands that start at 1 rather than 0: 1, 1.5, 3, 4.5 and 6, closed at
 * 6.5. The inner bounds match the cut points the OM classifier uses.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.SoilTestInterpretation;

public class GridThematicRangeForNutrientCreatorOMEldafen: GridThematicRangeForNutrientCreator
{
    public static GridThematicRange CreateGridThematicRange()
    {
        var gridThematicRange = new GridThematicRange();
        AddThemeRange(gridThematicRange,   "160", 1 , 1.5);
        AddThemeRange(gridThematicRange, "26082" , 1.5, 3);
        AddThemeRange(gridThematicRange, "713163" , 3, 4.5);
        AddThemeRange(gridThematicRange, "6661895" , 4.5, 6);
        AddThemeRange(gridThematicRange, "13603074" , 6, 6.5);
        return gridThematicRange;
    }
    
   
}

/*
 * Creates five adjacent Zn bands: 0.2, 0.3, 0.6, 1 and 2, closed at 2.2. The inner bounds match
 * the Zn classifier's cut points, and every call builds a fresh range object.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.SoilTestInterpretation;

public class GridThematicRangeForNutrientCreatorZnEldafen: GridThematicRangeForNutrientCreator
{
    public static GridThematicRange CreateGridThematicRange()
    {
        var gridThematicRange = new GridThematicRange();
        AddThemeRange(gridThematicRange,   "160", 0.2 , 0.3);
        AddThemeRange(gridThematicRange, "26082" , 0.3, 0.6);
        AddThemeRange(gridThematicRange, "713163" , 0.6, 1);
        AddThemeRange(gridThematicRange, "6661895" , 1, 2 );
        AddThemeRange(gridThematicRange, "13603074" , 2 , 2.2 );
        return gridThematicRange;
    }
}

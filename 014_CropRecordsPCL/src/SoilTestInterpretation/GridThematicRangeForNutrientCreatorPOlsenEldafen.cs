/*
 * Creates five adjacent POlsen bands: 0, 3, 7, 11 and 15, closed at 100000. The inner bounds match
 * the POlsen classifier's cut points, so the bands and the categories line up.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.SoilTestInterpretation;

public class GridThematicRangeForNutrientCreatorPOlsenEldafen: GridThematicRangeForNutrientCreator
{
    public static GridThematicRange CreateGridThematicRange()
    {
        var gridThematicRange = new GridThematicRange();
        AddThemeRange(gridThematicRange,   "160", 0 , 3);
        AddThemeRange(gridThematicRange, "26082" , 3, 7);
        AddThemeRange(gridThematicRange, "713163" , 7, 11);
        AddThemeRange(gridThematicRange, "6661895" , 11, 15 );
        AddThemeRange(gridThematicRange, "13603074" , 15 , 100000 );
        return gridThematicRange;
    }
}

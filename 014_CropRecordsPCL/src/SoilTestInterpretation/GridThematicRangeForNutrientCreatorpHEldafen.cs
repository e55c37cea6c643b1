/*
 * Creates five adjacent pH bands: 4.5, 5.5, 6.5, 7.5 and 8.5, closed at 8.7. The inner bounds
 * match the cut points of the pH classifier.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.SoilTestInterpretation;

public class GridThematicRangeForNutrientCreatorpHEldafen: GridThematicRangeForNutrientCreator
{
    public static GridThematicRange CreateGridThematicRange()
    {
        var gridThematicRange = new GridThematicRange();
        AddThemeRange(gridThematicRange,   "160", 4.5 , 5.5);
        AddThemeRange(gridThematicRange, "26082" , 5.5, 6.5);
        AddThemeRange(gridThematicRange, "713163" , 6.5, 7.5);
        AddThemeRange(gridThematicRange, "6661895" , 7.5, 8.5 );
        AddThemeRange(gridThematicRange, "13603074" , 8.5 , 8.7 );
        return gridThematicRange;
    }
}

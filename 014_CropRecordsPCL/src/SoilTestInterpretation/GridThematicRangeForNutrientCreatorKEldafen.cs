/*
 * Builds a GridThematicRange of five bands spanning 20 to 180, each about 40 wide. The bands carry
 * the same five labels that the B, Ca, Cu and N creators use.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.SoilTestInterpretation;

public class GridThematicRangeForNutrientCreatorKEldafen : GridThematicRangeForNutrientCreator
{
    public static GridThematicRange CreateGridThematicRange()
    {
        var result = new GridThematicRange();
        AddThemeRange(result, "160",      20,    39.5);
        AddThemeRange(result, "26082",    40.2,  79.8);
        AddThemeRange(result, "713163",   80.5,  119.5);
        AddThemeRange(result, "6661895",  120.2, 159.8);
        AddThemeRange(result, "13603074", 160.5, 180);
        return result;
    }
}

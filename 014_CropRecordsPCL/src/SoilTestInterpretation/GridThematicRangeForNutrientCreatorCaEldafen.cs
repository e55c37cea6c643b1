/*
 * Builds a GridThematicRange of five bands 500 wide, covering 0 to 2500. Each band is added
 * through the inherited AddThemeRange with a string label and its lower and upper bounds.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.SoilTestInterpretation;

public class GridThematicRangeForNutrientCreatorCaEldafen : GridThematicRangeForNutrientCreator
{
    public static GridThematicRange CreateGridThematicRange()
    {
        var result = new GridThematicRange();
        AddThemeRange(result, "160",       0,    500);
        AddThemeRange(result, "26082",     500,  1000);
        AddThemeRange(result, "713163",    1000, 1500);
        AddThemeRange(result, "6661895",   1500, 2000);
        AddThemeRange(result, "13603074",  2000, 2500);
        return result;
    }
}

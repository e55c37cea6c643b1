/*
 * Builds a GridThematicRange of five bands: 0 to 80 in steps of 20, then a top band from 80 up to
 * 100000.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.SoilTestInterpretation;

public class GridThematicRangeForNutrientCreatorNEldafen : GridThematicRangeForNutrientCreator
{
    public static GridThematicRange CreateGridThematicRange()
    {
        var result = new GridThematicRange();
        AddThemeRange(result, "160",      0,   20);
        AddThemeRange(result, "26082",    20,  40);
        AddThemeRange(result, "713163",   40,  60);
        AddThemeRange(result, "6661895",  60,  80);
        AddThemeRange(result, "13603074", 80,  100000);
        return result;
    }
}

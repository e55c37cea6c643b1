/*
 * Builds a GridThematicRange of five contiguous bands keyed by string labels: 0 to 1.6 in steps of
 * 0.4, then a top band from 1.6 to 1000.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.SoilTestInterpretation;

public class GridThematicRangeForNutrientCreatorBEldafen : GridThematicRangeForNutrientCreator
{
    public static GridThematicRange CreateGridThematicRange()
    {
        var result = new GridThematicRange();
        AddThemeRange(result, "160",      0,   0.4);
        AddThemeRange(result, "26082",    0.4, 0.8);
        AddThemeRange(result, "713163",   0.8, 1.2);
        AddThemeRange(result, "6661895",  1.2, 1.6);
        AddThemeRange(result, "13603074", 1.6, 1000);
        return result;
    }
}

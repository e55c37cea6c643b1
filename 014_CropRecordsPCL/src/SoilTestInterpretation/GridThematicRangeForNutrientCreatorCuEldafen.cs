/*
 * Builds a GridThematicRange of five bands from 0.1 to 1: a first band from 0.1 to 0.2, then steps
 * of 0.2 up to 1, each with a string label.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.SoilTestInterpretation;

public class GridThematicRangeForNutrientCreatorCuEldafen : GridThematicRangeForNutrientCreator
{
    public static GridThematicRange CreateGridThematicRange()
    {
        var result = new GridThematicRange();
        AddThemeRange(result, "160",      0.1, 0.2);
        AddThemeRange(result, "26082",    0.2, 0.4);
        AddThemeRange(result, "713163",   0.4, 0.6);
        AddThemeRange(result, "6661895",  0.6, 0.8);
        AddThemeRange(result, "13603074", 0.8, 1);
        return result;
    }
}

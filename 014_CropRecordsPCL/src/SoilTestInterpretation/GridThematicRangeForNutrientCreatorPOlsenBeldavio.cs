/*
 * Builds the color-banded scale for P grids from five bands that meet at 8, 15, 30 and 40,
 * matching the P Olsen category thresholds. The top band is capped at 100000.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.SoilTestInterpretation;

public class GridThematicRangeForNutrientCreatorPOlsenBeldavio : GridThematicRangeForNutrientCreator
{
    public static GridThematicRange CreateGridThematicRange()
    {
        GridThematicRange gridThematicRange = new GridThematicRange();
        AddThemeRange(gridThematicRange, "160", 0, 8);
        AddThemeRange(gridThematicRange, "26082", 8, 15);
        AddThemeRange(gridThematicRange, "713163", 15, 30);
        AddThemeRange(gridThematicRange, "6661895", 30, 40);
        AddThemeRange(gridThematicRange, "13603074", 40, 100000);
        return gridThematicRange;
    }
}

/*
 * Builds the color-banded scale registered under the Zn corn and dry bean key. Its five bands use
 * the same edges as that crop-specific Zn model, namely 0.3, 1, 1 and 2, and the top band is
 * capped at 100000.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.SoilTestInterpretation;

public class GridThematicRangeForNutrientCreatorZnForCornAndDryBeansBeldavio : GridThematicRangeForNutrientCreator
{
    public static GridThematicRange CreateGridThematicRange()
    {
        GridThematicRange gridThematicRange = new GridThematicRange();
        AddThemeRange(gridThematicRange, "160", 0, 0.3);
        AddThemeRange(gridThematicRange, "26082", 0.3, 1);
        AddThemeRange(gridThematicRange, "713163", 1, 1);
        AddThemeRange(gridThematicRange, "6661895", 1, 2);
        AddThemeRange(gridThematicRange, "13603074", 2, 100000);
        return gridThematicRange;
    }
}

/*
 * Shared helper for the nutrient range creators: each call adds one color-tagged value band to the
 * GridThematicRange it is given.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.SoilTestInterpretation;

public abstract class GridThematicRangeForNutrientCreator
{
    /// <summary>
    /// The minimum and maximum are stored as passed, with no check that the minimum is below the
    /// maximum.
    /// </summary>
    internal static void AddThemeRange(GridThematicRange gridThematicRange, string themeColor, double minimumValue, double maximumValue)
    {
        gridThematicRange.Ranges.Add(new ThemeRange
        {
            RangeStats = new ThemeRangeStats { MinimumValue = minimumValue, MaximumValue = maximumValue },
            ThemeColor = themeColor
        });
    }
}

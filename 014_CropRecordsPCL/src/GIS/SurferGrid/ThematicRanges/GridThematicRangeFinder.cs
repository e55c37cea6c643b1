/*
 * Finds the band that holds a value and builds a complete set of bands for a grid. Building
 * collects the non-null grid values, chooses a colour map, turns it into the requested number of
 * ranges, and then sets limits from the data or from the legend's fixed colour range.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;
using System.Linq;
using RenraTec.GIS.SurferGrid;

namespace CropRecordsPCL.GIS.SurferGrid.ThematicRanges
{
    public static class GridThematicRangeFinder
    {
        public static ThemeRange FindThemeRange(this GridThematicRange gridThematicRange, double valueToFind)
        {
            // Bands are half-open, with the lower limit included and the upper excluded, so a
            // value on a shared boundary falls in the upper band. Null is returned when no band
            // matches.
            return gridThematicRange.Ranges.FirstOrDefault(x => x.RangeStats.MinimumValue <= valueToFind && x.RangeStats.MaximumValue > valueToFind);
        }

        public static GridThematicRange GetGridThematicRange(this Grid grid, GridColorMapTypes colorMapName, int numberOfRanges, ThematicRangeType thematicRangeType, bool clampMinToZero)
        {
            double[] wg = grid.Points.Where(t => !GridNullValues.IsNullValueForThisGrid(grid, t.Value)).Select(s => s.Value).ToArray();
            var rdc = new GridDataSorted(ref wg);

            // Unknown means the colour map named in the grid's legend settings is used.
            var contentLayerGridColTabColorMap = colorMapName == GridColorMapTypes.Unknown
                ? GridColTabColorMap_Manager.GetGridColTabColorMapByName(grid.LegendSettings.ColorMap)
                : GridColTabColorMap_Manager.GetGridColTabColorMapByName(colorMapName);

            var gridThematicRange = GridColTabColorMapToThemeRanges.GetThematicRange(contentLayerGridColTabColorMap, numberOfRanges);

            if (grid.LegendSettings.ColorMapMode == GridColorMapMode.UseGridData)
                gridThematicRange.CalculateBucketLimits(thematicRangeType, rdc, clampMinToZero);
            else
                gridThematicRange.CalculateBucketLimits(thematicRangeType, grid.LegendSettings.ColorMapRange, clampMinToZero);

            return gridThematicRange;
        }
    }
}

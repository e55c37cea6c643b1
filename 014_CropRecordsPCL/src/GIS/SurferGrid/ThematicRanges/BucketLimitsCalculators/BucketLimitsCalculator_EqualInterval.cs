/*
 * Divides a span into equal-width bands, one per range, using either the minimum and maximum of
 * the grid data or the Zlo and Zhi of a fixed colour range. Example: a span of 0 to 100 with four
 * ranges gives 0-25, 25-50, 50-75 and 75-100. The first band's lower limit and the last band's
 * upper limit are then widened to the double extremes, so values outside the span still fall into
 * an end band.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.GIS.SurferGrid.ThematicRanges.BucketLimitsCalculators
{
    public class BucketLimitsCalculator_EqualInterval : IBucketLimitsCalculator
    {
        public void CalculateLimits(GridThematicRange gridThematicRange, GridDataSorted gridDataSorted)
        {
            GridDataStats gns = GridDataStatsCalculator.CalculateStats(gridDataSorted);
            double minValue = gns.MinValue;
            double maxValue = gns.MaxValue;

            CalculateLimitsFromMaxAndMin(gridThematicRange, minValue, maxValue);
        }

        public void CalculateLimits(GridThematicRange gridThematicRange, GridColorRange gridColorRange)
        {
            CalculateLimitsFromMaxAndMin(gridThematicRange, gridColorRange.Zlo, gridColorRange.Zhi);
        }

        private static void CalculateLimitsFromMaxAndMin(GridThematicRange gridThematicRange, double minValue, double maxValue)
        {
            int wLengthNumThemeRangeBackets = gridThematicRange.Ranges.Count;

            // Equal minimum and maximum give a width of 0, so every band collapses to one point
            // before the ends are widened.
            double wRangeSize = (maxValue - minValue) / wLengthNumThemeRangeBackets;
            for (int j = 0; j < wLengthNumThemeRangeBackets; j++)
            {
                double wMin = minValue + j * wRangeSize;
                double wMax = minValue + (j + 1) * wRangeSize;
                gridThematicRange.Ranges[j].RangeStats.MinimumValue = wMin;
                gridThematicRange.Ranges[j].RangeStats.MaximumValue = wMax;
            }

            gridThematicRange.Ranges[0].RangeStats.MinimumValue = double.MinValue;
            gridThematicRange.Ranges[wLengthNumThemeRangeBackets - 1].RangeStats.MaximumValue = double.MaxValue;
        }
    }
}

/*
 * Builds equal-width bands like the plain equal-interval calculator, but with reduced precision.
 * From grid data, the minimum and maximum are rounded to four decimals and stored as float, and in
 * both paths the band width is computed as a float. Example: data from 1.23456 to 9.87654 uses
 * 1.2346 and 9.8765, and each limit is the minimum plus a multiple of that float width.
 */
using System;

namespace CropRecordsPCL.GIS.SurferGrid.ThematicRanges.BucketLimitsCalculators
{
    public class BucketLimitsCalculator_EqualInterval_ADMS : IBucketLimitsCalculator
    {
        public void CalculateLimits(GridThematicRange gridThematicRange, GridDataSorted gridDataSorted)
        {
            var stats = GridDataStatsCalculator.CalculateStats(gridDataSorted);

            float minValue = (float)Math.Round(stats.MinValue, 4);
            float maxValue = (float)Math.Round(stats.MaxValue, 4);

            CalculateLimitsFromMinAndMax(gridThematicRange, minValue, maxValue);
        }

        public void CalculateLimits(GridThematicRange gridThematicRange, GridColorRange gridColorRange)
        {
            // Colour range limits are passed on without the rounding applied to grid data.
            CalculateLimitsFromMinAndMax(gridThematicRange, gridColorRange.Zlo, gridColorRange.Zhi);
        }

        private static void CalculateLimitsFromMinAndMax(GridThematicRange gridThematicRange, double minValueToUse, double maxValueToUse)
        {
            var lengthNumThemeRangeBackets = gridThematicRange.Ranges.Count;

            double minValue = minValueToUse;
            float rangeSize = (float)(maxValueToUse - minValue) / lengthNumThemeRangeBackets;
            for (int i = 0; i < lengthNumThemeRangeBackets; i++)
            {
                double min = minValue + ((double)i * rangeSize);
                double max = minValue + ((double)(i + 1) * rangeSize);
                gridThematicRange.Ranges[i].RangeStats.MinimumValue = min;
                gridThematicRange.Ranges[i].RangeStats.MaximumValue = max;
            }

            // The outer ends are opened so that out-of-span values still match the first or last
            // band.
            gridThematicRange.Ranges[0].RangeStats.MinimumValue = double.MinValue;
            gridThematicRange.Ranges[lengthNumThemeRangeBackets - 1].RangeStats.MaximumValue = double.MaxValue;
        }
    }
}

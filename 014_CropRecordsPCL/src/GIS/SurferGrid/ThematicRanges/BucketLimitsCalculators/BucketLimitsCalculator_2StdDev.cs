/*
 * Sets band limits by splitting the span from two standard deviations below the mean to two above
 * into equal steps, one per range, and then opens the outer ends.
 */
using System;
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.GIS.SurferGrid.ThematicRanges.BucketLimitsCalculators
{
    public class BucketLimitsCalculator_2StdDev : IBucketLimitsCalculator
    {
        private bool ClampToZero { get; set; }

        public BucketLimitsCalculator_2StdDev(bool clampToZero)
        {
            ClampToZero = clampToZero;
        }

        public void CalculateLimits(GridThematicRange gridThematicRange, GridDataSorted gridDataSorted)
        {
            GridDataStats gns = GridDataStatsCalculator.CalculateStats(gridDataSorted);
            int wThemeListCount = gridThematicRange.Ranges.Count;

            // Example: mean 50, deviation 10 and four ranges give min 30, max 70 and step 10, so
            // the bands are 30-40, 40-50, 50-60 and 60-70.
            double max = gns.AverageValue + 2 * gns.StandardDeviation;
            double min = gns.AverageValue - 2 * gns.StandardDeviation;
            // With mean 10 and deviation 10, min would be -10 and becomes 0, so the step is
            // computed over 0 to 30.
            if (ClampToZero) min = min < 0 ? 0 : min;
            double interval = (max - min) / wThemeListCount;

            double epsilon = min;
            foreach (ThemeRange themeRange in gridThematicRange.Ranges)
            {
                double w = epsilon + interval;
                themeRange.RangeStats.MinimumValue = epsilon;
                themeRange.RangeStats.MaximumValue = w;
                epsilon += interval;
            }

            // Opening the first and last bands makes values beyond two deviations land in the end
            // bands instead of matching none.
            gridThematicRange.Ranges[0].RangeStats.MinimumValue = Double.MinValue;
            gridThematicRange.Ranges[wThemeListCount - 1].RangeStats.MaximumValue = Double.MaxValue;
        }

        public void CalculateLimits(GridThematicRange gridThematicRange, GridColorRange gridColorRange)
        {
            throw new NotImplementedException("Cannot calculate 2StdDev bucket limits with just a min and max");
        }
    }
}

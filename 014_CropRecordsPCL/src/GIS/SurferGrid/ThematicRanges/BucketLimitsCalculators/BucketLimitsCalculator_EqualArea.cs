/*
 * Sets band limits so that each range covers about the same number of data values. Each band's
 * limits are taken from the values at its start and end positions in the data.
 */
using System;
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.GIS.SurferGrid.ThematicRanges.BucketLimitsCalculators
{
    public class BucketLimitsCalculator_EqualArea : IBucketLimitsCalculator
    {
        public void CalculateLimits(GridThematicRange gridThematicRange, GridDataSorted gridDataSorted)
        {
            GridDataStatsCalculator.CalculateStats(gridDataSorted);
            int wThemeListCount = gridThematicRange.Ranges.Count;
            // Integer division already rounds down. The remainder is handed out as one extra value
            // per band, starting with the first band.
            int AllocatedGraphsize = Convert.ToInt32(Math.Floor((double)(gridDataSorted.Data.Length / wThemeListCount)));
            int remainder = gridDataSorted.Data.Length % wThemeListCount;
            int beginningPosition = 0;
            // Example: 10 values and 3 ranges give size 3 and remainder 1. The bands span
            // positions 0-4, 4-7 and 7-10, with the last end clamped to 9. Each band starts at the
            // previous band's end position, so neighbouring bands share one boundary value.
            for (int i = 0; i < wThemeListCount; i++)
            {
                int graphSize = remainder > 0 ? AllocatedGraphsize + 1 : AllocatedGraphsize;
                int startPoint = beginningPosition + 0;
                int endPoint = startPoint + graphSize;
                if (endPoint > gridDataSorted.Data.Length - 1) endPoint = gridDataSorted.Data.Length - 1;
                gridThematicRange.Ranges[i].RangeStats.MinimumValue = gridDataSorted.Data[startPoint];
                gridThematicRange.Ranges[i].RangeStats.MaximumValue = gridDataSorted.Data[endPoint];
                beginningPosition = endPoint;
                if (remainder > 0) remainder--;
            }

            gridThematicRange.Ranges[0].RangeStats.MinimumValue = Double.MinValue;
            gridThematicRange.Ranges[wThemeListCount - 1].RangeStats.MaximumValue = Double.MaxValue;
        }

        public void CalculateLimits(GridThematicRange gridThematicRange, GridColorRange gridColorRange)
        {
            throw new NotImplementedException("Cannot calculate EqualArea bucket limits with just a min and max");
        }
    }
}

/*
 * Holds the max, min, mean and standard deviation of a sorted data set. The calculator fills these
 * with LINQ over the data array.
 */
using System;
using System.Linq;
namespace CropRecordsPCL.GIS.SurferGrid
{
    public class GridDataStats
    {
        public double MaxValue { get; set; }
        public double MinValue { get; set; }
        public double AverageValue { get; set; }

        public double StandardDeviation { get; set; }
    }

    public static class GridDataStatsCalculator
    {
        public static GridDataStats CalculateStats(this GridDataSorted gridDataSorted)
        {
            var gridDataStats = new GridDataStats();
            // An empty array returns all statistics as zero instead of throwing from Max, Min or
            // Average.
            if (gridDataSorted.Data.Length == 0) return gridDataStats;
            gridDataStats.MaxValue = gridDataSorted.Data.Max();
            gridDataStats.MinValue = gridDataSorted.Data.Min();
            var avg = gridDataSorted.Data.Average();
            gridDataStats.AverageValue = avg;
            var sum = gridDataSorted.Data.Sum(d => Math.Pow(d - avg, 2));
            // Population standard deviation, divided by n and not n-1. For example, {1,3} has mean
            // 2, squared deviations summing to 2, and a result of sqrt(2/2) = 1.
            gridDataStats.StandardDeviation = Math.Sqrt(sum / gridDataSorted.Data.Length);

            return gridDataStats;
        }
    }

}

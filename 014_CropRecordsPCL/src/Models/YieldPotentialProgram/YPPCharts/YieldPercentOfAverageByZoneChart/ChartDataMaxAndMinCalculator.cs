/*
 * Folds every zone value of every crop year into one ChartMaxAndMin, lowering Min and raising Max
 * whenever a smaller or larger value appears.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldPercentOfAverageByZoneChart
{
    public class ChartDataMaxAndMinCalculator
    {
        public static ChartMaxAndMin GetChartDataMaxAndMin(List<YieldPercentageOfAverageByZoneChartYear> cropYears)
        {
            var retval = new ChartMaxAndMin();
            foreach (var cropYear in cropYears)
            {
                ApplyListToChartMaxMin(cropYear, retval);
            }
            return retval;
        }

        /// <summary>
        /// The comparisons are strict, so equal values change nothing. With no years, or years
        /// holding no values, Min stays double.MaxValue and Max stays double.MinValue.
        /// </summary>
        private static void ApplyListToChartMaxMin(YieldPercentageOfAverageByZoneChartYear chartYear, ChartMaxAndMin retval)
        {
            foreach (var value in chartYear.YieldPercentOfAverageByZone)
            {
                if (retval.Min > value)
                {
                    retval.Min = value;
                }
                if (retval.Max < value)
                {
                    retval.Max = value;
                }
            }
        }
    }
}

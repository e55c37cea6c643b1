/*
 * Finds one max and min across both the farm-average and field yield lists by folding each into
 * the same ChartMaxAndMin, so the order of the two calls does not affect the result.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldVsFarmAverageByZoneChart
{
    public class ChartDataMaxAndMinCalculator
    {
        public static ChartMaxAndMin GetChartDataMaxAndMin(List<double> farmYields, List<double> actualYields)
        {
            var retval = new ChartMaxAndMin();
            ApplyListToChartMaxMin(farmYields, retval);
            ApplyListToChartMaxMin(actualYields, retval);

            return retval;
        }

        /// <summary>
        /// Strict comparisons leave the running values unchanged on ties. If both lists are empty,
        /// the seed values come back untouched.
        /// </summary>
        private static void ApplyListToChartMaxMin(List<double> seriesValues, ChartMaxAndMin retval)
        {
            foreach (var value in seriesValues)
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

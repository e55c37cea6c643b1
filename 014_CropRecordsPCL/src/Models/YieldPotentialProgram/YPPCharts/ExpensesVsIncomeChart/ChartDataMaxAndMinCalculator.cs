/*
 * Finds the largest and smallest value across two series by folding each list, in turn, into one
 * ChartMaxAndMin.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ExpensesVsIncomeChart
{
    public class ChartDataMaxAndMinCalculator
    {
        public static ChartMaxAndMin GetChartDataMaxAndMin(List<double> series1, List<double> series2)
        {
            var retval = new ChartMaxAndMin();

            // The second list refines the bounds left by the first. If both lists are empty, the
            // result keeps Max = double.MinValue and Min = double.MaxValue.
            ApplyListToChartMaxMin(series1, retval);
            ApplyListToChartMaxMin(series2, retval);

            return retval;
        }
        private static void ApplyListToChartMaxMin(List<double> seriesValues, ChartMaxAndMin retval)
        {
            foreach (var v in seriesValues)
            {
                // Min and Max are checked separately, so a single value can set both, for example
                // the first value seen.
                if(retval.Min > v)
                {
                    retval.Min = v;
                }
                if(retval.Max < v)
                {
                    retval.Max = v;
                }
            }            
        }
    }
}

/*
 * Finds one shared minimum and maximum across the expected and actual series, so both are drawn on
 * the same y scale. If both lists are empty, the result keeps its starting extremes: Max
 * double.MinValue and Min double.MaxValue.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ActualVsExpectedProfitChart;
public class ChartDataMaxAndMinCalculator
{
    public static ChartMaxAndMin GetChartDataMaxAndMin(List<double> farmYields, List<double> actualYields)
    {
        var retval = new ChartMaxAndMin();

        ApplyListToChartMaxMin(farmYields, retval);
        ApplyListToChartMaxMin(actualYields, retval);
        return retval;
    }

    private static void ApplyListToChartMaxMin(List<double> seriesValues, ChartMaxAndMin retval)
    {
        foreach(var singleValue in seriesValues)
        {
            // Both checks run for every value, so a single value can become both Min and Max.
            if (retval.Min > singleValue)
            {
                retval.Min = singleValue;
            }

            if (retval.Max < singleValue)
            {
                retval.Max = singleValue;
            }
        }
    }
}

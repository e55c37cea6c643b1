using System.Collections.Generic;
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ActualVsTargetYieldByZoneChart;

public class ChartDataMaxAndMinCalculator
{
    /// <summary>
    /// Min and Max cover both series together, so the axis fits whichever of target or actual is
    /// larger.
    /// </summary>
    public static ChartMaxAndMin GetChartDataMaxAndMin(List<double> targetYields, List<double> actualYields)
    {
        // create a retval with some "cleared out" initial values
        ChartMaxAndMin retval = new ChartMaxAndMin();

        // clean out negative min values and totally blow out (in a good way) max values
        ApplyListToChartMaxMin(targetYields, retval);
        ApplyListToChartMaxMin(actualYields, retval);

        return retval;
    }

    /// <summary>
    /// Updates retval in place; an empty list leaves the values untouched.
    /// </summary>
    private static void ApplyListToChartMaxMin(List<double> seriesValues, ChartMaxAndMin retval)
    {
        // track the smallest and largest values of the series
        foreach (double v in seriesValues)
        {
            // Only values beyond the current extremes replace them, so the order of the two series
            // makes no difference.
            if (retval.Min > v)
            {
                retval.Min = v;
            }

            if (retval.Max < v)
            {
                retval.Max = v;
            }
        }
    }
}

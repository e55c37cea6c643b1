/*
 * Finds the smallest and largest value in a list of target yields and returns them together as one
 * ChartMaxAndMin. If the list is empty, the bounds keep their starting values.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.StabilityVsYieldByZoneChart;

public class ChartDataMaxAndMinCalculator
{
    public static ChartMaxAndMin GetChartDataMaxAndMin(List<double> targetYields)
    {
        ChartMaxAndMin retval = new();
        ApplyListToChartMaxMin(targetYields, retval);
        return retval;
    }

    private static void ApplyListToChartMaxMin(List<double> seriesValues, ChartMaxAndMin retval)
    {
        foreach (var dataItem in seriesValues)
        {
            // The two checks are independent rather than if/else, so the first item sets both Min
            // and Max.
            if (retval.Min > dataItem)
            {
                retval.Min = dataItem;
            }

            if (retval.Max < dataItem)
            {
                retval.Max = dataItem;
            }
        }
    }
}

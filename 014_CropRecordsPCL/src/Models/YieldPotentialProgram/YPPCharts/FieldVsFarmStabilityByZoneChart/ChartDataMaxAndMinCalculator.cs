/*
 * Finds the smallest and largest value across two series so a chart can size its axis to fit both.
 * GetChartDataMaxAndMin feeds each list in turn into one shared ChartMaxAndMin. Max starts at the
 * lowest double and Min at the highest, so any real value replaces them. With both lists empty,
 * those sentinels come back unchanged.
 */
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.FieldVsFarmStabilityByZoneChart
{
    public class ChartDataMaxAndMinCalculator
    {
        static public ChartMaxAndMin GetChartDataMaxAndMin(List<double> farmYields, List<double> actualYields)
        {
            ChartMaxAndMin retval = new ChartMaxAndMin();

            ApplyListToChartMaxMin(farmYields, retval);
            ApplyListToChartMaxMin(actualYields, retval);

            return retval;

        }

        static private void ApplyListToChartMaxMin(List<double> seriesValues, ChartMaxAndMin retval)
        {
            foreach (var seriesValue in seriesValues)
            {
                if (retval.Min > seriesValue)
                {
                    retval.Min = seriesValue;
                }
                if (retval.Max < seriesValue)
                {
                    retval.Max = seriesValue;
                }
            }
        }
    }

    public class ChartMaxAndMin
    {
        public double Max { get; set; } = double.MinValue;

        public double Min { get; set; } = double.MaxValue;
    }
}

/*
 * Holds running extremes. They start inverted, so the first compared value replaces both.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ActualVsExpectedProfitChart;
public class ChartMaxAndMin
{
    public double Max { get; set; } = double.MinValue;
    public double Min { get; set; } = double.MaxValue;
}

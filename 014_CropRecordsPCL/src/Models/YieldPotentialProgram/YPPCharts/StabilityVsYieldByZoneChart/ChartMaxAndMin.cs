/*
 * The bounds start inverted so that the first compared value replaces both.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.StabilityVsYieldByZoneChart;

public class ChartMaxAndMin
{
    public double Max { get; set; } = double.MinValue;
    public double Min { get; set; } = double.MaxValue;
}

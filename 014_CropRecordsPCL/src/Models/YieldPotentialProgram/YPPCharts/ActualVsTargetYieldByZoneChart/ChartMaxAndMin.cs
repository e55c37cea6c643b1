namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ActualVsTargetYieldByZoneChart;

/// <summary>
/// With no data applied, Max stays at double.MinValue and Min at double.MaxValue.
/// </summary>
public class ChartMaxAndMin
{
    // these are a bit crazy but they are to "clean out" and use these limiting values
    // against whatever might be in the data they are compared to
    public double Max { get; set; } = double.MinValue;

    /// <summary>
    /// Starting at the largest double means the first compared value always replaces it.
    /// </summary>
    public double Min { get; set; } = double.MaxValue;
}

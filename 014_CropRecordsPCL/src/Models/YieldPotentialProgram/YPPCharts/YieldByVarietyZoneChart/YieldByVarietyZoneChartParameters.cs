/*
 * Holds the output image size for the yield-by-variety chart.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldByVarietyZoneChart;

public class YieldByVarietyZoneChartParameters
{
    public YieldByVarietyZoneChartParameters(int totalWidth, int totalHeight)
    {
        TotalWidth = totalWidth;
        TotalHeight = totalHeight;
    }

    public int TotalWidth { get; set; }
    public int TotalHeight { get; set; }

    /// <summary>
    /// Each access creates a new 1000×700 instance, so changes made by one caller do not carry over
    /// to another.
    /// </summary>
    public static YieldByVarietyZoneChartParameters Default => new(1000, 700);
}

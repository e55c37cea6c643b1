/*
 * Pairs a zone number with its average yield. The chart generator uses Zone to place and color the
 * point.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldByVarietyZoneChart;

public class YieldByVarietyItem
{
    public YieldByVarietyItem(int zone, double yeildAverage)
    {
        Zone = zone;
        YieldAverage = yeildAverage;
    }

    public int Zone { get; set; }
    public double YieldAverage { get; set; }
}

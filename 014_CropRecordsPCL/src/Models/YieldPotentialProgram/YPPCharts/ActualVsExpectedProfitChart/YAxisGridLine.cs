/*
 * One horizontal grid line: its canvas y position and its axis label text.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ActualVsExpectedProfitChart;
internal class YAxisGridLine
{
    public float Y { get; set; }
    public string LabelText { get; set; } = "";
}

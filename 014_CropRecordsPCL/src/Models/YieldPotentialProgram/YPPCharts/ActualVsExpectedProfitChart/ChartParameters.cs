/*
 * Pixel layout settings for the profit chart. The title (50), summary (35) and legend (30) bands
 * leave 315 pixels for the main chart, of which 40 are the zone-label strip, leaving 275 for bars.
 * Some values are static fields rather than constants.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ActualVsExpectedProfitChart;
internal static class ChartParameters
{
    public const string Title = "Actual vs Expected Profit";

    public const float TitleTextSize = 35;

    public const int TotalChartHeight = 430;
    public const int TotalChartWidth = 700;

    public const int SummarySectionHeight = 35;
    public const int TitleSectionHeight = 50;
    public const int LegendSectionHeight = 30;
    public const float SummaryTextSize = 22;
    public const float LegendTextSize = 25;
    
    public const float YAxisLabelsSize = 25;
    public static float YAxisLabelsSectionWidth = 50;
    public static float Zone1To10LabelsSectionHeight = 40;

    public static float YieldBarWidth = 20;
}

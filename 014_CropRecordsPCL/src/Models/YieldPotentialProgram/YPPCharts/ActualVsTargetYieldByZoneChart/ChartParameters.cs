/*
 * Fixed layout of the zone yield chart in pixels. The 400 pixel height splits into a 50 pixel
 * title band, a 30 pixel legend band and 320 for the main chart, and the bottom 40 of the main
 * chart hold the zone numbers.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ActualVsTargetYieldByZoneChart;

internal static class ChartParameters
{
    #region Section Titles and Related

    public const string Title = "Actual vs Target Yield By Zone";
    public const float TitleTextSize = 25;
    
    #endregion
    
    #region Overall Chart

    public const int TotalChartHeight = 400;
    public const int TotalChartWidth = 500;
    
    #endregion
    
    #region Title Section vars

    public const int TitleSectionHeight = 50;

    #endregion

    #region Legend Section Vars

    public const int LegendSectionHeight = 30;
    public const float LegendTextSize = 25;

    #endregion

    #region Main Chart Section Vars

    public const float YAxisLabelsSize = 25;
    public static float YAxisLabelsSectionWidth = 50;
    public static float Zone1To10LabelsSectionHeight = 40;
    /// <summary>
    /// Half the bar width: a bar spans ten pixels either side of its zone centre, 20 in all.
    /// </summary>
    public static float YieldBarWidth = 10;

    #endregion
}

/*
 * Pixel sizes for the 500 by 400 stability versus yield chart; the main area spans y 50 to 370,
 * and after the 50-pixel axis strip each zone column is 45 wide.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.StabilityVsYieldByZoneChart
{
    static class ChartParameters
    {
        public const string Title = "Stability vs Yield By Zone";
        public const float TitleTextSize = 25;

        public const int TotalChartHeight = 400;
        public const int TotalChartWidth = 500;

        public const int TitleSectionHeight = 50;
        public const int LegendSectionHeight = 30;
        public const float LegendTextSize = 25;
        public const float YAxisLabelsSize = 25;


        public static float YAxisLabelsSectionWidth = 50;

        public static float Zone1To10LabelsSectionHeight = 40;
        /// <summary>
        /// Half of each bar's width, so yield bars are 20 pixels wide.
        /// </summary>
        public static float YieldBarWidth = 10;
    }
}

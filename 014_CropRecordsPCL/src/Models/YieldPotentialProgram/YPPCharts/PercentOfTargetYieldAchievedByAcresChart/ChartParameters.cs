/*
 * Pixel sizes for the 500 by 500 acres chart; the 45-pixel title and 30-pixel labels leave 425 for
 * ten rows of 42.5, and the plot spans x 80 to 470.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.PercentOfTargetYieldAchievedByAcresChart
{
    static class ChartParameters
    {
        public const string Title = "% of Target Yield Achieved By Acres";
        public const float TitleTextSize = 25;

        public const int TotalChartHeight = 500;
        public const int TotalChartWidth = 500;

        public const int TitleSectionHeight = 45;
        public const int BottomLabelsSectionHeight = 30;
        public const float ChartLabelTextSize = 16;
        public static float ChartPlotAreaLeft = 80;
        public static float ChartPlotAreaRightSpacing = 30;
        /// <summary>
        /// Half of each bar's height, so bars are 20 pixels tall.
        /// </summary>
        public static float BarChartRectangleHeight = 10;
    }
}

/*
 * Pixel layout for the 700 by 400 chart: a 50-pixel title band, a 30-pixel one-line legend at the
 * bottom, and label strips inside the plot.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldVsFarmAverageByZoneChart
{
    internal static class ChartParameters
    {
        // Parameters that define the overall appearance of the chart

        public const string Title = "Yield vs Farm Average By Zone";
        public const float TitleTextSize = 25;

        public const int TotalChartHeight = 400;
        public const int TotalChartWidth = 700;

        public const int TitleSectionHeight = 50;

        public const int LegendSectionHeight = 30;
        public const float LegendTextSize = 25;

        public const float YAxisLabelsSize = 25;
        public static float YAxisLabelsSectionWidth = 50;

        public static float Zone1To10LabelsSectionHeight = 40;

        /// <summary>
        /// Each zone's bar pair spans this distance on each side of the column center, less a gap.
        /// </summary>
        public static float YieldBarWidth = 20;
    }
}

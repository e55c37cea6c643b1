/*
 * Fixed pixel layout for the 700 by 400 chart image: a title band on top, a legend band at the
 * bottom, and label strips inside the plot.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldPercentOfAverageByZoneChart
{
    internal static class ChartParameters
    {
        // Parameters that define the overall appearance of the chart

        public const string Title = "Yield % of Average by Zone";
        public const float TitleTextSize = 25;

        public const int TotalChartHeight = 400;
        public const int TotalChartWidth = 700;

        public const int TitleSectionHeight = 50;

        public const int LegendSectionHeight = 60;
        public const float LegendTextSize = 18;

        public const float YAxisLabelsSize = 25;
        public static float YAxisLabelsSectionWidth = 50;

        public static float Zone1To10LabelsSectionHeight = 40;

        /// <summary>
        /// This is the widest a bar can be; DrawSingleYieldBar narrows bars below it when several
        /// years share a column.
        /// </summary>
        public static float YieldBarWidth = 20;
    }
}

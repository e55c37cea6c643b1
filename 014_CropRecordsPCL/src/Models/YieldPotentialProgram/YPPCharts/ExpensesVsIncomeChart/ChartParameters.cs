/*
 * Fixed pixel sizes for laying out the 700 × 530 expenses-vs-income bitmap. The drawers subtract
 * these section sizes from the canvas to find the plot area.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ExpensesVsIncomeChart
{
    internal static class ChartParameters
    {
        public const string Title = "Expenses vs Income";
        public const float TitleTextSize = 35;
        public const int TotalChartHeight = 530;
        public const int TotalChartWidth = 700;

        public const int SummarySectionHeight = 35;
        /// <summary>
        /// This is 35 + 15 = 50, so the generator starts the main chart at y = 50 + 35 = 85.
        /// </summary>
        public const int TitleSectionHeight = SummarySectionHeight + 15;
        public const int LegendSectionHeight = 30;

        public const float SummaryTextSize = 22;
        public const float LegendTextSize = 25;
        public const float YAxisLabelsSize = 25;
        /// <summary>
        /// These are static fields rather than constants, so changing one at run time changes every
        /// drawer that reads it.
        /// </summary>
        public static float YAxisLabelsSectionWidth = 50;
        public static float RightYAxisLabelsSectionWidth = 50; // Right side axis for Margin %
        public static float Zone1To10LabelsSectionHeight = 40;
        /// <summary>
        /// This is a half-width: bars span centerX ± 10, so each bar is 20 px wide.
        /// </summary>
        public static float YieldBarWidth = 10;
    }
}

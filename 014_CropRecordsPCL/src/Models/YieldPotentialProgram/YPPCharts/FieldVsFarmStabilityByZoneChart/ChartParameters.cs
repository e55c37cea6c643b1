/*
 * Pixel sizes for the 800 by 400 field versus farm chart; the title takes the top 50 and the
 * legend the bottom 30, leaving y 50 to 370 for the main plot.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.FieldVsFarmStabilityByZoneChart
{
    static class ChartParameters
    {
        public const string Title = "Field vs Farm Stability By Zone";
        public const float TitleTextSize = 25;

        public const int TotalChartHeight = 400;
        public const int TotalChartWidth = 800;

        public const int TitleSectionHeight = 50;
        public const int LegendSectionHeight = 30;
        public const float LegendTextSize = 25;
        public const float YAxisLabelsSize = 25;


        public static float YAxisLabelsSectionWidth = 50;

        public static float Zone1To10LabelsSectionHeight = 40;
        public static float YieldBarWidth = 20;
    }
}

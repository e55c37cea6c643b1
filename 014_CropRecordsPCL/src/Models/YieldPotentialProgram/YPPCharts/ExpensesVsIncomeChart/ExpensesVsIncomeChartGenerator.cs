/*
 * Renders the expenses-vs-income chart for ten zones into a 700 × 530 bitmap and saves it as PNG.
 * DrawChart checks the list lengths first, then clears the canvas to white. It then draws the
 * title, the averages line and the legend in the bottom 30 px, and passes the band in between to
 * MainChartDrawer. Drawing happens inside the canvas's using block, so the save runs only after
 * the canvas is disposed.
 */
using SkiaSharp;
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ExpensesVsIncomeChart
{
    public class ExpensesVsIncomeChartGenerator
    {
        public bool DrawChart(
            List<double> percentOfAverageExpenses,
            List<double> percentOfAverageIncome,
            string units,
            string filePath,
            double avgIncome = 0,
            double avgExpense = 0)
        {
            // Both series must hold exactly one value per zone. Any other count returns false
            // before anything is drawn or saved.
            if (percentOfAverageExpenses.Count != 10)
                return false;

            if(percentOfAverageIncome.Count != 10)
                return false;

            var bitmap = new SKBitmap(new SKImageInfo(ChartParameters.TotalChartWidth, ChartParameters.TotalChartHeight));
            using (var canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(SKColors.White);

                // Title
                TitleDrawer.DrawTitleLabel(canvas, ChartParameters.TotalChartWidth);

                // Averages
                float summaryY = 71.5f;
                // Amounts are formatted to two decimals in the current culture, for example 412.5
                // becomes "$412.50/ac".
                var textToDraw = $"Avg Income: ${avgIncome:F2}/ac     Avg Expense: ${avgExpense:F2}/ac";
                // The text is centred at x = 350. The 71.5 baseline is a fixed number and is not
                // derived from the section constants.
                canvas.DrawText(textToDraw, ChartParameters.TotalChartWidth / 2f, summaryY, ChartPaints.SummaryPaint);

                // Chart
                float titleY = ChartParameters.TitleSectionHeight + ChartParameters.SummarySectionHeight;

                // Legend
                SKRect legendRect = new SKRect(0, ChartParameters.TotalChartHeight - ChartParameters.LegendSectionHeight, ChartParameters.TotalChartWidth, ChartParameters.TotalChartHeight);
                LegendDrawer.DrawLegend(canvas, units, legendRect);

                // The main chart band runs from y = 85 to 500 (530 − 30), which leaves the legend
                // below it.
                SKRect mainChartRect = new SKRect(0, titleY, ChartParameters.TotalChartWidth, ChartParameters.TotalChartHeight - ChartParameters.LegendSectionHeight);

                MainChartDrawer.DrawMainChart(canvas, mainChartRect, percentOfAverageExpenses, percentOfAverageIncome);
            }

            // Save
             CropRecordsPCL.Helper.Bitmap_Helper.SaveSKBitmapAsPNG(bitmap, filePath, 100);

            return true;
        }
    }
}

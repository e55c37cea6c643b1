/*
 * Draws the chart title centred across totalWidth, with its baseline at y = 30. The text is a
 * literal string, not ChartParameters.Title.
 */
using SkiaSharp;
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ExpensesVsIncomeChart
{
    public class TitleDrawer
    {
        public static void DrawTitleLabel(SKCanvas canvas, int totalWidth)
        {
            var paint = ChartPaints.TitlePaint;
            var x = totalWidth / 2.0f;
            var y = 30;
            canvas.DrawText("Expenses vs Income", x, y, paint);
        }
    }
}

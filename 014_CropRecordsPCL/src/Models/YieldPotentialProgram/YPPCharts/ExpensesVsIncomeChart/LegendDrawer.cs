/*
 * Draws three legend entries across the given rect: an income swatch, an expense swatch and a
 * margin line with a dot. Each item sits at a fixed fraction of rect.Width. The x positions do not
 * add rect.Left, so they assume the rect starts at x = 0.
 */
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ExpensesVsIncomeChart
{
    public static class LegendDrawer
    {
        public static void DrawLegend(SKCanvas canvas, string units, SKRect rect)
        {
             float yCenter = (rect.Top + rect.Bottom) / 2;
             float size = 10;

             // Income
             var incomeRect = new SKRect(rect.Width * 0.05f, yCenter - size/2, rect.Width * 0.1f, yCenter + size/2);
             // With a 700 px rect, the income swatch spans x = 35 to 70 and is 10 px tall, centred
             // on yCenter.
             canvas.DrawRect(incomeRect, ChartPaints.IncomeBarPaint);
             // Labels use a baseline 20 px below the rect top rather than yCenter. This label is
             // centred at x = 0.17 × 700 = 119.
             canvas.DrawText("Income", new SKPoint(rect.Width * 0.17f, rect.Top + 20), ChartPaints.LegendPaint);
             
             // Expense
             var expenseRect = new SKRect(rect.Width * 0.32f, yCenter - size/2, rect.Width * 0.37f, yCenter + size/2);
             canvas.DrawRect(expenseRect, ChartPaints.ExpenseBarPaint);
             canvas.DrawText("Expenses", new SKPoint(rect.Width * 0.48f, rect.Top + 20), ChartPaints.LegendPaint);

             // Margin %
             var p1 = new SKPoint(rect.Width * 0.62f, yCenter);
             var p2 = new SKPoint(rect.Width * 0.67f, yCenter);
             canvas.DrawLine(p1, p2, ChartPaints.MarginLinePaint);
             // The dot sits at the midpoint of the short line, since 0.645 is halfway between 0.62
             // and 0.67.
             canvas.DrawCircle(new SKPoint(rect.Width * 0.645f, yCenter), 3, ChartPaints.MarginDotPaint);
             canvas.DrawText("Margin %", new SKPoint(rect.Width * 0.78f, rect.Top + 20), ChartPaints.LegendPaint);
        }
    }
}

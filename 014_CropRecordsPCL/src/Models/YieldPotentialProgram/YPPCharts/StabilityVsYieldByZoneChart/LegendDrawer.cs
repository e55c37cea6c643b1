using static System.Net.Mime.MediaTypeNames;
using CropRecordsPCL.Helper;


using SkiaSharp;
using CropRecordsPCL.Models.Reports;


namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.StabilityVsYieldByZoneChart
{
    static public class LegendDrawer
    {
        static public void DrawLegend(SKCanvas canvas, string units, SKRect rect)
        {

            SKPoint yieldTextLoc = new SKPoint(rect.Width * 0.375f, rect.Top + 20);
            // The units string is inserted as given between the parentheses after Yield.
            canvas.DrawText($"Yield (" + units + ")", yieldTextLoc, ChartPaints.LegendPaint);

            float y = (rect.Top + rect.Bottom) / 2;

            float barHeight = 10;
            SKRect yieldBarRect = new SKRect(rect.Width * 0.1f, y - barHeight / 2, rect.Width * 0.25f, y + barHeight / 2);
            SKPaint yieldBarPaint = ChartPaints.YieldBarPaint;
            canvas.DrawRect(yieldBarRect, yieldBarPaint);

            SKPoint StabilityTextLoc = new SKPoint(rect.Width * 0.77f, rect.Top + 20);
            canvas.DrawText($"Stability", StabilityTextLoc, ChartPaints.LegendPaint);
            SKPoint lineStart = new SKPoint(rect.Width * 0.53f, y);
            SKPoint lineEnd = new SKPoint(rect.Width * 0.66f, y);
            SKPaint stabilityLinePaint = ChartPaints.YieldGoalLinePaint;
            canvas.DrawLine(lineStart, lineEnd, stabilityLinePaint);





        }

    }
}

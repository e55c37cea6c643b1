/*
 * Draws the two-entry legend for the field versus farm chart: a filled bar sample with its label
 * and a line sample with its label. Every x position is a fraction of rect.Width measured from
 * zero, not from rect.Left, so the layout assumes the rectangle starts at the left edge.
 */
using static System.Net.Mime.MediaTypeNames;
using CropRecordsPCL.Helper;


using SkiaSharp;
using CropRecordsPCL.Models.Reports;


namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.FieldVsFarmStabilityByZoneChart
{
    static public class LegendDrawer
    {
        static public void DrawLegend(SKCanvas canvas, string units, SKRect rect)
        {

            SKPoint fieldStabilitiyTextLoc = new SKPoint(rect.Width * 0.25f, rect.Top + 20);
            canvas.DrawText($"Field Stability", fieldStabilitiyTextLoc, ChartPaints.LegendPaint);

            // This is the vertical middle of the band; with the legend at 370 to 400 it is 385,
            // and both samples are centered on it.
            float y = (rect.Top + rect.Bottom) / 2;

            float barHeight = 10;
            SKRect fieldBarRect = new SKRect(rect.Width * 0.1f, y - barHeight / 2, rect.Width * 0.15f, y + barHeight / 2);
            SKPaint yieldBarPaint = ChartPaints.FieldStabilityPaint;
            canvas.DrawRect(fieldBarRect, yieldBarPaint);

            SKPoint farmStabilityTextLoc = new SKPoint(rect.Width * 0.72f, rect.Top + 20);
            canvas.DrawText($"Average Farm Stability", farmStabilityTextLoc, ChartPaints.LegendPaint);
            SKPoint lineStart = new SKPoint(rect.Width * 0.4f, y);
            SKPoint lineEnd = new SKPoint(rect.Width * 0.45f, y);
            SKPaint averageFarmStabilityPaint = ChartPaints.AverageFarmStabilityLinePaint;
            canvas.DrawLine(lineStart, lineEnd, averageFarmStabilityPaint);


        }



    }
}

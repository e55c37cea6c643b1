/*
 * Draws a one-row legend across the bottom band. On the left is a green swatch with a "Field
 * (units)" label; to the right are a line sample and a "Farm Average For Crop (units)" label.
 * Every position is a fixed fraction of the band width, and the units string goes into both labels
 * as given.
 */
using CropRecordsPCL.Helper;
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldVsFarmAverageByZoneChart
{
    public static class LegendDrawer
    {
        public static void DrawLegend(SKCanvas canvas, string units, SKRect rect)
        {
            DrawYieldBarsLegendLabel(canvas, units, rect);
            DrawYieldBarLegend(canvas, rect);
            DrawFarmAverageBarsLegendLabel(units, rect, canvas);
            DrawYieldGoalLegend(rect, canvas);
        }

        private static void DrawFarmAverageBarsLegendLabel(string units, SKRect rect, SKCanvas canvas)
        {
            // The x at 72% of the width is the text's middle, because LegendPaint is centered. The
            // baseline is 20 pixels into the band, which is y 390 for a band at 370 to 400.
            var centerOfLabel = new SKPoint(rect.Width * 0.72f, rect.Top + 20);
            var yieldBarsLabelText = $"Farm Average For Crop ({units})";
            canvas.DrawText(yieldBarsLabelText, centerOfLabel, ChartPaints.LegendPaint);
        }

        private static void DrawYieldBarsLegendLabel(SKCanvas canvas, string units, SKRect rect)
        {
            var centerOfLabel = new SKPoint(rect.Width * 0.25f, rect.Top + 20);
            var yieldBarsLabelText = $"Field ({units})";
            canvas.DrawText(yieldBarsLabelText, centerOfLabel, ChartPaints.LegendPaint);
        }

        private static void DrawYieldBarLegend(SKCanvas canvas, SKRect rect)
        {
            var chartVerticalCenter = (rect.Top + rect.Bottom) / 2;
            var legendBarHeight = 10;
            // The swatch spans 10% to 15% of the width (70 to 105 at 700 pixels) and is 10 pixels
            // tall, centered on the band's middle.
            var legendBarRect = new SKRect(rect.Width * 0.1f, chartVerticalCenter - legendBarHeight / 2, rect.Width * 0.15f, chartVerticalCenter + legendBarHeight / 2);
            var chartPaint = ChartPaints.YieldBarPaint;
            canvas.DrawRect(legendBarRect, chartPaint);
        }

        private static void DrawYieldGoalLegend(SKRect rect, SKCanvas canvas)
        {
            var chartVerticalCenter = (rect.Top + rect.Bottom) / 2;
            // The line sample spans 40% to 45% of the width at the band's middle and uses the
            // 10-pixel line paint.
            var startOfYieldGoalLegend = new SKPoint(rect.Width * 0.40f, chartVerticalCenter);
            var end = new SKPoint(rect.Width * 0.45f, chartVerticalCenter);
            var chartPaint = ChartPaints.YieldGoalLinePaint;
            canvas.DrawLine(startOfYieldGoalLegend, end, chartPaint);
        }
    }
}

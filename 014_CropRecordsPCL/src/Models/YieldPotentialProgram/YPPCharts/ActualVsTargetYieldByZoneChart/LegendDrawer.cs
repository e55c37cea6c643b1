/*
 * Draws the one-row legend: a gray bar sample with its "Yield (units)" caption and a black line
 * sample with its "YG (units)" caption, each placed at fixed fractions of the band width.
 */
using SkiaSharp;
using CropRecordsPCL.SwatMaps;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ActualVsTargetYieldByZoneChart;

public static class LegendDrawer
{
    public static void DrawLegend(
          SKCanvas canvas
        , string units
        , SKRect rect
    )
    {
        // Positions use fractions of rect.Width as absolute x, which works because the legend band
        // starts at x 0. Text baselines sit 20 pixels below the band top.
        SKPoint legendTitle1Point = new SKPoint(rect.Width * 0.375f, rect.Top + 20);
        canvas.DrawText($"Yield ({units})", legendTitle1Point, ChartPaints.LegendPaint);

        // For the 370 to 400 band the samples are centred at y 385, and the bar spans 380 to 390.
        float midLineHeight = (rect.Top + rect.Bottom) / 2f;

        const float legendBarheight = 10;

        // Yield bar in legend
        SKRect yieldLegendBar = new SKRect(
            rect.Width * 0.1f,
            midLineHeight - legendBarheight / 2,
            rect.Width * 0.25f,
            midLineHeight + legendBarheight / 2);
        SKPaint yieldBarColor = ChartPaints.YieldBarPaint;
        canvas.DrawRect(yieldLegendBar, yieldBarColor);

        // yield goal line in legend
        SKPoint legendTitle2Point = new SKPoint(rect.Width * 0.77f, rect.Top + 20);
        canvas.DrawText($"YG ({units})", legendTitle2Point, ChartPaints.LegendPaint);

        SKPoint legendYieldGoalStart =
            new SKPoint(rect.Width * 0.53f, midLineHeight);

        SKPoint legendYieldGoalEnd =
            new SKPoint(rect.Width * 0.66f, midLineHeight);

        SKPaint legendYieldGoalColor = ChartPaints.YieldGoalLinePaint;

        canvas.DrawLine(legendYieldGoalStart, legendYieldGoalEnd, legendYieldGoalColor);
    }
}

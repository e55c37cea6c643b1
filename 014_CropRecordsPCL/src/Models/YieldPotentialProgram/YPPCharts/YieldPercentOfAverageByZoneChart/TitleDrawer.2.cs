/*
 * Draws a fixed title, centred on the canvas width at y = 30, using ChartPaints.TitlePaint.
 */
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldPercentOfAverageByZoneChart;

public class TitleDrawer
{
    public static void DrawTitleLabel(SKCanvas canvas, int totalWidth)
    {
        SKPaint paint = ChartPaints.TitlePaint;

        float labelX = totalWidth / 2f;
        float labelY = 30;
        canvas.DrawText("Yield % of Average by Zone", labelX, labelY, paint);
    }
}

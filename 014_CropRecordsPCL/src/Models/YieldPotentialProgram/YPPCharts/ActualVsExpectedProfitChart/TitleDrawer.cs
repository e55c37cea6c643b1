/*
 * Draws the fixed chart title, centred across the full width with its baseline at y 30, inside the
 * 50-pixel title band.
 */
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ActualVsExpectedProfitChart;
public class TitleDrawer
{
    public static void DrawTitleLabel(SKCanvas canvas, int totalWidth)
    {
        var paint = ChartPaints.TitlePaint;
        float x_center = totalWidth / 2f;
        float textBaselineY = 30;
        canvas.DrawText(ChartParameters.Title, x_center, textBaselineY, paint);
    }
}

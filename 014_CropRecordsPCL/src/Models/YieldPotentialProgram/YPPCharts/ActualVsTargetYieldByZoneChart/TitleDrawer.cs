/*
 * Writes the fixed chart title centred across the full width, with its baseline 30 pixels down
 * inside the 50 pixel title band.
 */
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ActualVsTargetYieldByZoneChart;

public class TitleDrawer
{
    public static void DrawTitleLabel(
          SKCanvas canvas
        , int totalWidth
    )
    {
        SKPaint titlePaint = ChartPaints.TitlePaint;

        float xCenter = totalWidth / 2f;
        float yHeightOfText = 30;

        canvas.DrawText(ChartParameters.Title, xCenter, yHeightOfText, titlePaint);
    }
}

/*
 * Draws the stability versus yield title at half the chart width, with its baseline at y 30 inside
 * the 50-pixel title band.
 */
using CropRecordsPCL.Helper;
using SkiaSharp;
using static System.Net.Mime.MediaTypeNames;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.StabilityVsYieldByZoneChart
{
    public class TitleDrawer
    {
        static public void DrawTitleLabel(SKCanvas canvas, int totalWidth)
        {
            //draw the title
            SKPaint textPaint = ChartPaints.TitlePaint;
            float textX = totalWidth / 2f;
            float textY = 30;
            canvas.DrawText(ChartParameters.Title, textX, textY, textPaint);
        }


    }
}

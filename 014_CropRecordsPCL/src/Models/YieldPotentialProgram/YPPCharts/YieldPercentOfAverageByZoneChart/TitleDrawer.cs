/*
 * Draws the fixed title centered across the width (integer division gives 350 for 700), with its
 * baseline 30 pixels down inside the 50-pixel title band.
 */
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldPercentOfAverageByZoneChart
{
    public class TitleDrawer
    {

        public static void DrawTitleLabel(SKCanvas canvas, int totalWidth)
        {
            var titlePaint = ChartPaints.TitlePaint;
            var centerOfTitle = totalWidth / 2;
            var titleVerticalCenter = 30;
            canvas.DrawText(ChartParameters.Title, centerOfTitle, titleVerticalCenter, titlePaint);
        }
    }
}

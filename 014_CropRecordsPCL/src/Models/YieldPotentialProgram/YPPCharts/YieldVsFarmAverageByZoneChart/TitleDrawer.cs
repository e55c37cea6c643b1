/*
 * Draws the fixed title centered across the width (350 for 700, using float division), with its
 * baseline 30 pixels from the top.
 */
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldVsFarmAverageByZoneChart
{
    public class TitleDrawer
    {

        public static void DrawTitleLabel(SKCanvas canvas, int totalWidth)
        {
            var titlePaint = ChartPaints.TitlePaint;
            var centerOfTitle = totalWidth / 2f;
            var titleVerticalCenter = 30;
            canvas.DrawText(ChartParameters.Title, centerOfTitle, titleVerticalCenter, titlePaint);
        }
    }
}

/*
 * Draws the acres chart title with its baseline at y 30, inside the 45-pixel title band;
 * TitlePaint's center alignment puts the text's middle at totalWidth / 2.
 */
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.PercentOfTargetYieldAchievedByAcresChart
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

/*
 * Draws the acre scale under the bar chart: tick labels 0, one third, two thirds and the full
 * maxAcresY. They sit at the same four x positions where MainChartDrawer draws its vertical grid
 * lines.
 */
using CropRecordsPCL.Helper;
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.PercentOfTargetYieldAchievedByAcresChart
{
    public class BottomLabelsSection
    {
        static public void Draw(SKCanvas skCanvas, SKRect labelsSectionRect, double maxAcresY)
        {

            SKPaint paint = ChartPaints.ChartLabelPaint;
            float plotLeft = ChartParameters.ChartPlotAreaLeft;
            float plotRight = labelsSectionRect.Right - ChartParameters.ChartPlotAreaRightSpacing;

            // With the 500-wide chart the span is 80 to 470, so the thirds fall at 210 and 340.
            float oneThirdX = plotLeft + (plotRight - plotLeft) / 3f;
            float twoThirdX = plotLeft + 2 * (plotRight - plotLeft) / 3f;

            float textY = labelsSectionRect.Top + 20;

            // The label paint is left aligned, so each label starts at its x; shifting 6 pixels
            // left starts the text just before its tick.
            float tweakX = -6;
            //display the tick labels here
            SKPoint zeroLocation = new SKPoint(plotLeft + tweakX, textY);
            skCanvas.DrawText("0", zeroLocation, paint);


            SKPoint oneThirdLocation = new SKPoint(oneThirdX + tweakX, textY);
            // The value is rounded to whole acres, so a maxAcresY of 40 prints 13 and 27.
            skCanvas.DrawText($"{(maxAcresY / 3):0}", oneThirdLocation, paint);


            SKPoint twoThirdLocation = new SKPoint(twoThirdX + tweakX, textY);
            skCanvas.DrawText($"{2 * maxAcresY / 3:0}", twoThirdLocation, paint);


            SKPoint maxLocation = new SKPoint(plotRight + tweakX, textY);
            skCanvas.DrawText($"{maxAcresY}", maxLocation, paint);




        }
    }
}

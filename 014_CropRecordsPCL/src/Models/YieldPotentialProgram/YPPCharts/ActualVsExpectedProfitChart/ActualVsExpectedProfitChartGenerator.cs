/*
 * Renders a 700 by 430 PNG that compares actual and expected profit for ten zones. From top to
 * bottom it has a title band, a summary line of both averages, the bar chart, and a legend strip.
 * The image is saved to filePath. The method returns false without drawing anything unless both
 * lists have exactly ten values, and true after saving.
 */
using CropRecordsPCL.Helper;
using SkiaSharp;
using System.Collections.Generic;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ActualVsExpectedProfitChart;
public class ActualVsExpectedProfitChartGenerator
{
    public bool DrawChart(List<double> expectedProfits, List<double> actualProfits, string units, string filePath, double avgProfit = 0, double avgExpectedProfit = 0)
    {
        // MainChartDrawer reads entries 0 to 9 of each list, so shorter lists would fail there.
        // This check rejects them first.
        if (expectedProfits.Count != 10)
        {
            return false;
        }
        if (actualProfits.Count != 10)
        {
            return false;
        }

        SKBitmap bitmap = new SKBitmap(new SKImageInfo(ChartParameters.TotalChartWidth, ChartParameters.TotalChartHeight));
        using var canvas = new SKCanvas(bitmap);

        canvas.Clear(SKColors.White);

        TitleDrawer.DrawTitleLabel(canvas, ChartParameters.TotalChartWidth);

        // A baseline of 71.5 puts the summary text inside the summary band, which runs from y 50
        // to y 85 (title 50 plus summary 35).
        float vOffSet = 71.5f;

        string summaryText = $"Avg Profit: ${avgProfit:F2}/ac     Avg Expected Profit: ${avgExpectedProfit:F2}/ac";
        // SummaryPaint is centre-aligned, so half the chart width centres this line.
        canvas.DrawText(summaryText, ChartParameters.TotalChartWidth / 2, vOffSet, ChartPaints.SummaryPaint);


        // The chart area starts at y 85 and ends at y 400, which is 430 minus the 30-pixel legend
        // strip, so it is 315 pixels high.
        float yTop = ChartParameters.TitleSectionHeight + ChartParameters.SummarySectionHeight;
        SKRect legendRect = new SKRect(
            0,
            ChartParameters.TotalChartHeight - ChartParameters.LegendSectionHeight,
            ChartParameters.TotalChartWidth,
            ChartParameters.TotalChartHeight);

        LegendDrawer.DrawLegend(canvas, units, legendRect);

        SKRect mainChartAreaRect = new SKRect(
            0,
            yTop,
            ChartParameters.TotalChartWidth,
            ChartParameters.TotalChartHeight - ChartParameters.LegendSectionHeight);
        MainChartDrawer.DrawMainChart(canvas, mainChartAreaRect, expectedProfits, actualProfits);

        // The bitmap is saved as PNG with quality 100 only after every section has been drawn.
        Bitmap_Helper.SaveSKBitmapAsPNG(bitmap, filePath, 100);

        return true;
    }
}

/*
 * Draws the bar area of the profit chart. It first writes zone numbers 1 to 10 along the bottom.
 * It then sets the y-axis range from both series, draws horizontal grid lines with labels, and
 * places an actual and an expected bar side by side in each zone column. Both series share one
 * vertical scale. The top of the scale is the rounded maximum, at least 50; the bottom is 0 unless
 * some profit is negative.
 */
using CropRecordsPCL.Helper;
using SkiaSharp;
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ActualVsExpectedProfitChart;
public static class MainChartDrawer
{
    public static void DrawMainChart(SKCanvas canvas, SKRect rect, List<double> expectedProfits, List<double> actualProfits)
    {
        // For a 700-pixel-wide area this gives (700 - 50) / 10 = 65 pixels per zone column, to the
        // right of the label column.
        float plotColumnWidth = (rect.Width - ChartParameters.YAxisLabelsSectionWidth) / 10;

        DrawZone1To10Labels(canvas, rect, plotColumnWidth);

        ChartMaxAndMin maxMin = ChartDataMaxAndMinCalculator.GetChartDataMaxAndMin(expectedProfits, actualProfits);

        // If rounding yields zero or less, the top is set to 50. This keeps the spread non-zero
        // when every profit is zero, which avoids a division by zero in the bar and grid-line
        // positions.
        double maxYAxisValue = DoubleHelper.RoundUpToNearest50(maxMin.Max);
        if (maxYAxisValue <= 0)
        {
            maxYAxisValue = 50;
        }

        double minYAxisValue = 0;

        // The bottom drops below zero only when some profit is negative, so an all-positive chart
        // always starts at 0.
        if (maxMin.Min < 0)
        {
            minYAxisValue = DoubleHelper.RoundDownToNearest50(maxMin.Min);
        }

        DrawHorizontalGridLinesAndLabels(canvas, rect, maxYAxisValue, minYAxisValue);


        // Actual bars are drawn before expected bars. The two sit in separate halves of each
        // column, so the draw order does not hide either one.
        DrawProfitBars(canvas, rect, plotColumnWidth, actualProfits, maxYAxisValue, minYAxisValue, true);
        DrawProfitBars(canvas, rect, plotColumnWidth, expectedProfits, maxYAxisValue, minYAxisValue, false);
    }

    private static void DrawProfitBars(SKCanvas canvas, 
        SKRect rect, 
        float plotColumnWidth, 
        List<double> zoneProfits, 
        double yAxisMax,
        double yAxisMin,
        bool areActualProfits)
    {
        for (int z = 1; z <=10; z++)
        {
            // The bar for zone z reads index z-1, so each list needs at least ten entries.
            DrawSingleProfitBar(canvas, rect, plotColumnWidth, z, zoneProfits[z-1], yAxisMax, yAxisMin, areActualProfits);
        }
    }

    private static void DrawSingleProfitBar(SKCanvas canvas, SKRect rect, float plotColumnWidth, int z, double profit, double yAxisMax, double yAxisMin, bool areActualProfits)
    {
        // Computed horizontal offset from left
        float x_center = ChartParameters.YAxisLabelsSectionWidth + ((z - 0.5f) * plotColumnWidth);
        // Both bars start 20 pixels either side of the column centre. The offset below trims each
        // one to a single side.
        float left = x_center - ChartParameters.YieldBarWidth;
        float right = x_center + ChartParameters.YieldBarWidth;

        // Computed vertical offsets from bottom
        float y_chartHeight = rect.Height - ChartParameters.Zone1To10LabelsSectionHeight;
        float topYOffset = rect.Top;
        double ySpread = yAxisMax - yAxisMin;
        // This is where zero falls on the axis. For example, with a 275-pixel plot, top 85, max
        // 200 and min 0, the zero line is at 85 + 275 = 360. A profit of 100 maps to 85 + 275 *
        // 0.5 = 222.5.
        float y_zeroBasedOffset = (float)(topYOffset + (y_chartHeight * (yAxisMax / ySpread)));
        float y_rowBasedOffset = (float)(topYOffset + (y_chartHeight * ((yAxisMax - profit) / ySpread)));

        var offSet = ChartParameters.YieldBarWidth + 2;

        if (!areActualProfits)
        {
            // The expected bar runs from centre+2 to centre+20, and the actual bar from centre-20
            // to centre-2, leaving a 4-pixel gap. In zone 1 with 65-pixel columns (centre 82.5),
            // the actual bar spans 62.5 to 80.5 and the expected bar 84.5 to 102.5.
            left += offSet;
        }
        else
        {
            right -= offSet;
        }

        // Ordering the two y values lets a negative profit draw downward from the zero line with a
        // positive height.
        var top = Math.Min(y_zeroBasedOffset, y_rowBasedOffset);
        var bottom = Math.Max(y_zeroBasedOffset, y_rowBasedOffset);
        SKRect profitBarRect = new SKRect(left, top, right, bottom);
        var paint = areActualProfits ? ChartPaints.ActualProfitBarPaint : ChartPaints.ExpectedProfitBarPaint;
        canvas.DrawRect(profitBarRect, paint);
    }

    private static void DrawZone1To10Labels(SKCanvas canvas, SKRect rect, float plotColumnWidth)
    {
        var textPaint = ChartPaints.Zone1to10LabelsSKPaint;
        for (int z = 1; z <= 10; z++)
        {
            float x_center = ChartParameters.YAxisLabelsSectionWidth + ((z - 0.5f) * plotColumnWidth);
            // Zone numbers sit 10 pixels above the area's bottom, inside the 40-pixel label strip
            // kept free of bars.
            SKPoint point = new SKPoint(x_center, rect.Bottom - 10);
            canvas.DrawText($"{z}", point, textPaint);
        }
    }

    private static void DrawHorizontalGridLinesAndLabels(SKCanvas canvas, SKRect rect, double yAxisMax, double yAxisMin = 0)
    {
        // Grid lines start right of the 50-pixel label column, so the labels are not crossed by
        // the lines.
        float leftX = ChartParameters.YAxisLabelsSectionWidth + rect.Left;
        // Create grid lines drawer
        GridLinesDrawer gridLinesDrawer = new GridLinesDrawer(canvas, leftX, rect);

        var yAxisGridLines = YAxisGridLinesCalculator.GetYAxisHorizontalGridLines(rect, yAxisMax, yAxisMin);
        foreach (var gridLine in yAxisGridLines)
        {
            gridLinesDrawer.DrawSingleHorizontalGridLineAndLabel(gridLine);
        }
    }
}

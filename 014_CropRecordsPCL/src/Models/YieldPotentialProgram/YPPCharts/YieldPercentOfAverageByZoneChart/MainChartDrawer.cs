/*
 * Draws the plot area: zone numbers 1 to 10 along the bottom, three horizontal grid lines with
 * y-axis labels, then for each zone a group of side-by-side bars, one per crop year, for up to
 * five years. The top of the y axis is the largest value across all years, rounded by
 * DoubleHelper.RoundUpToNearest10. Every bar's height is its value as a share of that top. Each
 * year's list needs at least ten values, because bars index zones 1 to 10 directly.
 */
using CropRecordsPCL.Helper;
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldPercentOfAverageByZoneChart
{
    public static class MainChartDrawer
    {
        public static void DrawMainChart(SKCanvas canvas, SKRect rect, List<YieldPercentageOfAverageByZoneChartYear> cropYears)
        {
            // The width left after the y-axis label strip, split into ten zone columns: (700 - 50)
            // / 10 = 65 pixels.
            var plotColumnWidth = (rect.Width - ChartParameters.YAxisLabelsSectionWidth) / 10;

            var barsPerZone = cropYears.Count;

            DrawZone1To10Labels(canvas, rect, plotColumnWidth);

            var chartDataMaxAndMin = ChartDataMaxAndMinCalculator.GetChartDataMaxAndMin(cropYears);
            // Only Max is used, so the axis always runs from 0 up to yAxisMax.
            var yAxisMax = DoubleHelper.RoundUpToNearest10(chartDataMaxAndMin.Max); 

            DrawHorizontalGridLinesAndLabels(canvas, rect, yAxisMax);


            // Loops over a fixed five series and draws only those present. The series index picks
            // both the year's data and its SeriesColors paint, so bar colors match the legend
            // cells.
            for (int seriesNumber = 0; seriesNumber < 5; seriesNumber++)
            {
                if (barsPerZone > seriesNumber)
                {
                    var cropYear = cropYears[seriesNumber];
                    DrawBars(canvas, rect, plotColumnWidth, cropYear.YieldPercentOfAverageByZone, yAxisMax, seriesNumber, barsPerZone);
                }
            }
        }

        private static void DrawBars(SKCanvas canvas, SKRect rect, float plotColumnWidth, List<double> actualYields, double yAxisMax, int seriesNumber, int BarsPerZone)
        {
            for (var z = 1; z <= 10; z++)
            {
                DrawSingleYieldBar(canvas, rect, plotColumnWidth, z, actualYields[z - 1], yAxisMax, seriesNumber, BarsPerZone);
            }
        }

        private static void DrawSingleYieldBar(SKCanvas canvas, SKRect rect, float plotColumnWidth, int z, double yield, double yAxisMax, int seriesNumber, int totalSeries)
        {
            var maxBarWidth = ChartParameters.YieldBarWidth; // Set maximum width per bar
            var padding = plotColumnWidth * 0.2f; // Reserve space for padding
            // The bars in one zone share 80% of the column, each capped at YieldBarWidth. Example:
            // a 65-pixel column with 3 years gives padding 13 and (65 - 13) / 3 = 17.33, which is
            // under the cap of 20, so the group is 52 wide.
            var barWidth = Math.Min((plotColumnWidth - padding) / totalSeries, maxBarWidth);
            var totalBarWidth = barWidth * totalSeries;

            // This value is the column's left edge. The group is centered in the column, and each
            // series steps one bar width to the right. Continuing the example for zone 1, series
            // 1: 50 + (65 - 52) / 2 + 17.33 = 73.83.
            var barColumnCenter = ChartParameters.YAxisLabelsSectionWidth + (z - 1) * plotColumnWidth;
            var barLeft = barColumnCenter + (plotColumnWidth - totalBarWidth) / 2 + barWidth * seriesNumber;
            var barRight = barLeft + barWidth;

            var barColumHeight = rect.Height - ChartParameters.Zone1To10LabelsSectionHeight;
            var barColumBottom = rect.Bottom - ChartParameters.Zone1To10LabelsSectionHeight;

            // A bar's height is its value's share of yAxisMax, applied to the plot height above
            // the zone-label strip. Example: a plot rect at y 50 to 340 leaves 250 pixels. A value
            // of 75 with yAxisMax 100 puts the top at 50 + 250 * 0.25 = 112.5, and the bottom is
            // at 300.
            var yieldFraction = yield / yAxisMax;
            var barTop = (float)(rect.Top + barColumHeight * (1 - yieldFraction));

            var barRect = new SKRect(barLeft, barTop, barRight, barColumBottom);

            // SeriesColors builds a new paint on each call, so every bar gets its own paint
            // object.
            var chartPaint = SeriesColors.GetChartPaintForSeries(seriesNumber);           
            canvas.DrawRect(barRect, chartPaint);
        }

        private static void DrawZone1To10Labels(SKCanvas canvas, SKRect rect, float plotColumnWidth)
        {
            var paint = ChartPaints.Zone1to10LabelsSKPaint;
            for (var z = 1; z <= 10; z++)
            {
                // The x is the column's center, z - 0.5 columns past the label strip, which suits
                // center-aligned text. The baseline sits 10 pixels above the plot's bottom, inside
                // the zone-label strip.
                var columnCenter = ChartParameters.YAxisLabelsSectionWidth + (z -0.5f) * plotColumnWidth;
                var start = new SKPoint(columnCenter, rect.Bottom - 10);
                canvas.DrawText($"{z}", start, paint);
            }
        }

        private static void DrawHorizontalGridLinesAndLabels(SKCanvas canvas, SKRect rect, double yAxisMax)
        {
            var paint = ChartPaints.HorizontalGridLinesPaint;

            // draw lines

            var gridLineLeft = ChartParameters.YAxisLabelsSectionWidth + rect.Left;
            var zone1To10LabelBarBottom = rect.Bottom - ChartParameters.Zone1To10LabelsSectionHeight;

            // Three lines are drawn: at the top of the plot, halfway down, and at the bottom of
            // the bar area. They mark yAxisMax, half of it and zero on the same scale as the bars,
            // and start right of the label strip.
            var top = new SKPoint(gridLineLeft, rect.Top);
            var right = new SKPoint(rect.Right, rect.Top);
            canvas.DrawLine(top, right, paint);

            var middleHeight = (rect.Top + zone1To10LabelBarBottom) / 2;
            var middleLeft = new SKPoint(gridLineLeft, middleHeight);
            var middleRight = new SKPoint(rect.Right, middleHeight);
            canvas.DrawLine(middleLeft, middleRight, paint);

            var bottomLeft = new SKPoint(gridLineLeft, zone1To10LabelBarBottom);
            var bottomRight = new SKPoint(rect.Right, zone1To10LabelBarBottom);
            canvas.DrawLine(bottomLeft, bottomRight, paint);

            // draw labels

            var yAxisLabelsPaint = ChartPaints.YAxisLabelsPaint;

            var yAxisLabelHorizontalCenter = ChartParameters.YAxisLabelsSectionWidth / 2;

            // The "0" format shows the top label with no decimals, and "0.#" drops a zero
            // fraction, so yAxisMax 100 gives the labels 100, 50 and 0. Each label's baseline is
            // 10 pixels below its line, at x = 25.
            var yAxisMaxDisplay = $"{yAxisMax:0}";
            var yAxisMaxStart = new SKPoint(yAxisLabelHorizontalCenter, rect.Top + 10);
            canvas.DrawText(yAxisMaxDisplay, yAxisMaxStart, yAxisLabelsPaint);

            var yAxisMiddleDisplay = $"{yAxisMax/2:0.#}";
            var yAxisMiddleStart = new SKPoint(yAxisLabelHorizontalCenter, middleHeight + 10);
            canvas.DrawText(yAxisMiddleDisplay, yAxisMiddleStart, yAxisLabelsPaint);

            var yAxisMinDisplay = $"{0}";
            var yAxisMinStart = new SKPoint(yAxisLabelHorizontalCenter, zone1To10LabelBarBottom + 10);
            canvas.DrawText(yAxisMinDisplay, yAxisMinStart, yAxisLabelsPaint);
        }
     }
}

/*
 * Draws the plot for one field against the farm average: zone numbers 1 to 10, three grid lines
 * with y labels, then for each zone a green field bar and a gray farm-average bar side by side.
 * The top of the y axis is the higher maximum of the two lists, rounded by
 * DoubleHelper.RoundUpToNearest10. Each bar's height is its value's share of that top. Both lists
 * need at least ten values, because zones 1 to 10 index them directly.
 */
using CropRecordsPCL.Helper;
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldVsFarmAverageByZoneChart
{
    public static class MainChartDrawer
    {
        public static void DrawMainChart(SKCanvas canvas, SKRect rect, List<double> farmAverageYields, List<double> actualYields)
        {
            // Ten zone columns after the label strip: (700 - 50) / 10 = 65 pixels each.
            var plotColumnWidth = (rect.Width - ChartParameters.YAxisLabelsSectionWidth) / 10;

            DrawZone1To10Labels(canvas, rect, plotColumnWidth);

            var chartDataMaxAndMin = ChartDataMaxAndMinCalculator.GetChartDataMaxAndMin(farmAverageYields, actualYields);
            // Only Max sets the scale; the axis always runs from 0 up to yAxisMax.
            var yAxisMax = DoubleHelper.RoundUpToNearest10(chartDataMaxAndMin.Max); 

            DrawHorizontalGridLinesAndLabels(canvas, rect, yAxisMax);

            // Field bars are drawn first and farm bars second. The flag picks each bar's side and
            // paint.
            DrawYieldBars(canvas, rect, plotColumnWidth, actualYields, yAxisMax, false);
            DrawYieldBars(canvas, rect, plotColumnWidth, farmAverageYields, yAxisMax, true);
        }

        private static void DrawYieldBars(SKCanvas canvas, SKRect rect, float plotColumnWidth, List<double> actualYields, double yAxisMax, bool farmYields)
        {
            for (var z = 1; z <= 10; z++)
            {
                DrawSingleYieldBar(canvas, rect, plotColumnWidth, z, actualYields[z - 1], yAxisMax, farmYields);
            }
        }

        private static void DrawSingleYieldBar(SKCanvas canvas, SKRect rect, float plotColumnWidth, int z, double yield, double yAxisMax, bool farmYield)
        {
            // Each bar starts as a 40-pixel slot centered in the column, YieldBarWidth on each
            // side. One side is then cut by YieldBarWidth + 2, leaving two 18-pixel bars with a
            // 4-pixel gap between them. Example for zone 1: the center is 50 + 0.5 * 65 = 82.5, so
            // the field bar spans 62.5 to 80.5 and the farm bar 84.5 to 102.5.
            var barColumnCenter = ChartParameters.YAxisLabelsSectionWidth +  (z - 0.5f) * plotColumnWidth;

            var barLeft = barColumnCenter - ChartParameters.YieldBarWidth;
            var barRight = barColumnCenter + ChartParameters.YieldBarWidth;

            var barColumHeight = rect.Height - ChartParameters.Zone1To10LabelsSectionHeight;
            var barColumBottom = rect.Bottom - ChartParameters.Zone1To10LabelsSectionHeight;

            // A bar's height is its value's share of yAxisMax, applied to the bar area above the
            // zone strip. With the plot rect at y 50 to 370 that area is 280 tall, so a value of
            // 60 against yAxisMax 80 gives a top of 50 + 280 * 0.25 = 120 and a bottom of 330.
            var yieldFraction = yield / yAxisMax;

            var barTop = (float)(rect.Top + barColumHeight * (1 - yieldFraction));

            var barLeftAndRightAdjustment = ChartParameters.YieldBarWidth + 2;
            if (farmYield)
            {
                barLeft += barLeftAndRightAdjustment;
            } else
            {
                barRight -= barLeftAndRightAdjustment;
            }

            var barRect = new SKRect(barLeft, barTop, barRight, barColumBottom);

            var chartPaint = farmYield ? ChartPaints.FarmYieldBarPaint : ChartPaints.YieldBarPaint;           
            canvas.DrawRect(barRect, chartPaint);
        }

        private static void DrawZone1To10Labels(SKCanvas canvas, SKRect rect, float plotColumnWidth)
        {
            var paint = ChartPaints.Zone1to10LabelsSKPaint;
            for (var z = 1; z <= 10; z++)
            {
                // The x is the column's center, which suits center-aligned text; the baseline sits
                // 10 pixels above the plot's bottom.
                var columnCenter = ChartParameters.YAxisLabelsSectionWidth +  (z - 0.5f) * plotColumnWidth;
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

            // The lines are drawn at the plot's top, halfway down, and at the bottom of the bar
            // area, marking yAxisMax, half of it and zero on the same scale as the bars.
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

            // The top label shows no decimals, and "0.#" drops a zero fraction, so yAxisMax 80
            // gives the labels 80, 40 and 0. Each label's baseline is 10 pixels below its line.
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

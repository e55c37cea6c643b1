/*
 * Draws the plot area of the field-vs-farm stability chart. It places zone numbers 1 to 10, draws
 * three gridlines, and adds a farm bar and a field bar side by side in each zone column. Bars are
 * scaled to the larger maximum of the two series after rounding. Both lists must hold at least ten
 * values.
 */
using SkiaSharp;
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.FieldVsFarmStabilityByZoneChart
{
    public static class MainChartDrawer
    {
        public static void DrawMainChart(SKCanvas canvas, SKRect rect, List<double> fieldStabilities, List<double> averageFarmStabilities)
        {
            // There is no right label column here, so the ten zone columns fill everything from
            // the left label column to the rect's width.
            float plotColumnWidth = (rect.Width - ChartParameters.YAxisLabelsSectionWidth) / 10;
            DrawZone1To10Labels(canvas, rect, plotColumnWidth);
            // Bar heights divide by yAxisMax, so this value needs to be positive for the bars to
            // scale.
            double yAxisMax = CropRecordsPCL.Helper.DoubleHelper.RoundUpToNearest10(ChartDataMaxAndMinCalculator.GetChartDataMaxAndMin(fieldStabilities, averageFarmStabilities).Max);
            DrawHorizontalGridLinesAndLabels(canvas, rect, yAxisMax);
            DrawStabilityBars(canvas, rect, plotColumnWidth, averageFarmStabilities, yAxisMax, true);
            DrawStabilityBars(canvas, rect, plotColumnWidth, fieldStabilities, yAxisMax, false);
        }
        private static void DrawStabilityBars(SKCanvas canvas, SKRect rect, float plotColumnWidth, List<double> actualYields, double yAxisMax, bool farmYields)
        {
            for (int z = 1; z <= 10; z++)
                DrawSingleStabilityBar(canvas, rect, plotColumnWidth, z, actualYields[z - 1], yAxisMax, farmYields);
        }
        private static void DrawSingleStabilityBar(SKCanvas canvas, SKRect rect, float plotColumnWidth, int z, double yield, double yAxisMax, bool farmYield)
        {
            // The column centre uses the same formula as the zone labels, so each pair of bars
            // sits under its number.
            var centerX = ChartParameters.YAxisLabelsSectionWidth + (z - 0.5f) * plotColumnWidth;
            var left = centerX - ChartParameters.YieldBarWidth;
            var right = centerX + ChartParameters.YieldBarWidth;
            var height = rect.Height - ChartParameters.Zone1To10LabelsSectionHeight;
            var bottom = rect.Bottom - ChartParameters.Zone1To10LabelsSectionHeight;
            // For example, a yield of 30 with yAxisMax 40 gives a ratio of 0.75. A yield of zero
            // gives barTop equal to bottom, which is an empty bar.
            double ratio = yield / yAxisMax;
            float barTop = (float)(rect.Top + height * (1 - ratio));

            // The padding trims YieldBarWidth + 2 from one side of the 2 × YieldBarWidth slot. The
            // farm bar keeps centerX + 2 to centerX + YieldBarWidth, and the field bar keeps
            // centerX − YieldBarWidth to centerX − 2, leaving a 4 px gap at the centre.
            var padding = ChartParameters.YieldBarWidth + 2;
            if(farmYield) left += (float)padding;
            else right -= (float)padding;

            var barRect = new SKRect(left, barTop, right, bottom);
            var paint = farmYield? ChartPaints.AverageFarmStabilityPaint : ChartPaints.FieldStabilityPaint;
            canvas.DrawRect(barRect, paint);
        }
        private static void DrawZone1To10Labels(SKCanvas canvas, SKRect rect, float plotColumnWidth)
        {
            var paint = ChartPaints.Zone1to10LabelsSKPaint;
            for (int z = 1; z <= 10; z++)
            {
                var x = ChartParameters.YAxisLabelsSectionWidth + (z - 0.5f) * plotColumnWidth;
                var point = new SKPoint(x, rect.Bottom - 10);
                canvas.DrawText($"{z}", point, paint);
            }
        }
        private static void DrawHorizontalGridLinesAndLabels(SKCanvas canvas, SKRect rect, double yAxisMax)
        {
            var gridPaint = ChartPaints.HorizontalGridLinesPaint;
            var leftX = ChartParameters.YAxisLabelsSectionWidth + rect.Left;
            // The zero line sits at the top of the zone-label strip, where the bars start.
            var bottomY = rect.Bottom - ChartParameters.Zone1To10LabelsSectionHeight;

            // Top Grid Line (Max Yield)
            var topY = rect.Top;
            var topP1 = new SKPoint(leftX, topY);
            var topP2 = new SKPoint(rect.Right, topY);
            canvas.DrawLine(topP1, topP2, gridPaint);

            // Middle Grid Line (Max Yield / 2)
            float middleY = ((rect.Top + bottomY) / 2f);
            // Bars scale linearly from the bottom line to rect.Top, so the line halfway between
            // them marks yAxisMax / 2. These lines have no labels.
            var midP1 = new SKPoint(leftX, middleY);
            var midP2 = new SKPoint(rect.Right, middleY);
            canvas.DrawLine(midP1, midP2, gridPaint);


            // Bottom Grid Line (0 Yield)
            var bottomP1 = new SKPoint(leftX, bottomY);
            var bottomP2 = new SKPoint(rect.Right, bottomY);
            canvas.DrawLine(bottomP1, bottomP2, gridPaint);
        }
    }
}

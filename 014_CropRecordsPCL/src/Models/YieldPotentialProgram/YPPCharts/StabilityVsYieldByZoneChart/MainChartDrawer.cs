/*
 * Draws the stability versus yield plot: ten zone columns after a y-axis label strip, a yield bar
 * per zone, and a stability line on the same vertical scale. The y axis runs from 0 to the largest
 * yield passed through RoundUpToNearest10. Stabilities are first mapped onto that yield range so
 * both series share one scale. The drawing order matters: grid and labels first, then bars, then
 * the line, so the line paints over the bars.
 */
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Helper;
using Newtonsoft.Json.Linq;
using SkiaSharp;
using static NetTopologySuite.Utilities.GeometricShapeFactory;
using static System.Runtime.InteropServices.JavaScript.JSType;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.StabilityVsYieldByZoneChart
{
    static public class MainChartDrawer
    {



        static public void DrawMainChart(SKCanvas canvas, SKRect rect, List<double> yields, List<double> stabilities)
        {
            // With the 500-wide main area, (500 - 50) / 10 gives 45-pixel columns.
            float plotColumnWidth = (rect.Width - ChartParameters.YAxisLabelsSectionWidth) / 10;

            DrawZone1To10Labels(canvas, rect, plotColumnWidth);

            // The maximum comes from yields alone; stabilities play no part in the axis range.
            ChartMaxAndMin chartData = ChartDataMaxAndMinCalculator.GetChartDataMaxAndMin(yields);
            List<double> targetYieldsAsPlotYValues = ScaleStabilitiesToChartMaxAndMin(stabilities, chartData);

            double yAxisMax = chartData.Max.RoundUpToNearest10(); //always start y axis at 0

            DrawHorizontalGridLinesAndLabels(canvas, rect, yAxisMax);

            DrawYieldBars(canvas, rect, plotColumnWidth, yields, yAxisMax);

            DrawStabilityLine(canvas, rect, targetYieldsAsPlotYValues, yAxisMax, plotColumnWidth);




        }

        static private List<double> ScaleStabilitiesToChartMaxAndMin(List<double> stabilities, ChartMaxAndMin chartMaxAndMin)
        {
            List<double> retval = new List<double>();

            foreach (var val in stabilities)
            {
                // A stability of 200 maps to the largest yield and 100 to half of it; with a max
                // yield of 180, a stability of 150 becomes 0.75 * 180 = 135.
                double percent = val / 200;  //scale to 0 - 1
                double ret = percent * chartMaxAndMin.Max;
                retval.Add(ret);
            }

            return retval;
        }

        static private void DrawYieldBars(SKCanvas canvas, SKRect rect, float plotColumnWidth, List<double> actualYields, double yAxisMax)
        {
            for (int z = 1; z <= 10; z++)
            {
                DrawSingleYieldBar(canvas, rect, plotColumnWidth, z, actualYields[z - 1], yAxisMax);
            }
        }

        static private void DrawSingleYieldBar(SKCanvas canvas, SKRect rect, float plotColumnWidth, int z, double yield, double yAxisMax)
        {
            // This is the center of zone z's column; zone 1 sits at 50 + 0.5 * 45 = 72.5, so its
            // bar spans 62.5 to 82.5.
            float zLabelPosX = ChartParameters.YAxisLabelsSectionWidth + (z - 0.5f) * plotColumnWidth;

            float xLeft = zLabelPosX - ChartParameters.YieldBarWidth;
            float xRight = zLabelPosX + ChartParameters.YieldBarWidth;
            // With a 320-tall main area starting at y 50, the plot is 280 tall and its bottom is
            // at 330, above the zone labels.
            float plotAreaHeight = rect.Height - ChartParameters.Zone1To10LabelsSectionHeight;
            float plotYBottom = rect.Bottom - ChartParameters.Zone1To10LabelsSectionHeight;

            double percentOfYAxisMax = yield / yAxisMax;

            // The bar top is measured down from rect.Top; a yield of 90 against a yAxisMax of 180
            // gives 0.5 and a top at 50 + 280 * 0.5 = 190.
            float y = (float)(rect.Top + plotAreaHeight * (1 - percentOfYAxisMax));
            SKRect yieldBarRect = new SKRect(xLeft, y, xRight, plotYBottom);

            // Each zone has its own paint, taken by index z - 1.
            canvas.DrawRect(yieldBarRect, ChartPaints.YieldBarPaints[z - 1]);
        }

        static private void DrawStabilityLine(SKCanvas canvas, SKRect rect, List<double> targetYields, double yAxisMax, float plotColumnWidth)
        {

            List<SKPoint> yieldPoints = Get10StabilityPoints(rect, targetYields, yAxisMax, plotColumnWidth);

            DrawListOfPointsAsLine(canvas, yieldPoints);

        }

        static private List<SKPoint> Get10StabilityPoints(SKRect rect, List<double> targetYields, double yAxisMax, float plotColumnWidth)
        {
            List<SKPoint> retval = new List<SKPoint>();
            for (int z = 1; z <= 10; z++)
            {
                SKPoint point = GetStabilityPointForZone(rect, targetYields[z - 1], yAxisMax, plotColumnWidth, z);
                retval.Add(point);
            }

            return retval;

        }

        static private SKPoint GetStabilityPointForZone(SKRect rect, double targetYield, double yAxisMax, float plotColumnWidth, int z)
        {

            float zLabelPosX = ChartParameters.YAxisLabelsSectionWidth + (z - 0.5f) * plotColumnWidth;
            // This holds the plot height (rect.Height minus the label strip), not a coordinate, so
            // yPos uses the same formula as the bar tops and the line points sit on the bars'
            // scale.
            float plotYBottom = rect.Height - ChartParameters.Zone1To10LabelsSectionHeight;

            double percentOfYAxisMax = targetYield / yAxisMax;
            // Continuing the example, the scaled stability of 135 against 180 gives 0.75 and a
            // point at 50 + 280 * 0.25 = 120.
            float yPos = (float)(rect.Top + plotYBottom * (1 - percentOfYAxisMax));
            return new SKPoint(zLabelPosX, yPos);
        }


        static private void DrawListOfPointsAsLine(SKCanvas canvas, List<SKPoint> points)
        {


            var path = new SKPath();
            // The path starts at zone 1 and joins zones 2 to 10 in turn, so the list must hold at
            // least ten points.
            path.MoveTo(points[0]);
            for (int i = 1; i <= 9; i++)
            {
                //line to from lastPoint point
                path.LineTo(points[i]);
            }


            canvas.DrawPath(path, ChartPaints.YieldGoalLinePaint);
        }

        static void DrawZone1To10Labels(SKCanvas canvas, SKRect rect, float plotColumnWidth)
        {
            SKPaint textPaint = ChartPaints.Zone1to10LabelsSKPaint;
            for (int z = 1; z <= 10; z++)
            {
                float zLabelPosX = ChartParameters.YAxisLabelsSectionWidth + (z - 0.5f) * plotColumnWidth;
                // Baselines sit 10 pixels above the bottom of the main area, inside the 40-pixel
                // label strip.
                SKPoint textLocation = new SKPoint(zLabelPosX, rect.Bottom - 10); // Slightly padding from bottom
                canvas.DrawText($"{z}", textLocation, textPaint);
            }
        }


        static private void DrawHorizontalGridLinesAndLabels(SKCanvas canvas, SKRect rect, double yAxisMax)
        {

            SKPaint gridPaint = ChartPaints.HorizontalGridLinesPaint;
            // Calculate plot area dimensions
            float xLeft = ChartParameters.YAxisLabelsSectionWidth + rect.Left;
            float yBottom = rect.Bottom - ChartParameters.Zone1To10LabelsSectionHeight;



            SKPoint p0 = new SKPoint(xLeft, rect.Top);
            SKPoint p1 = new SKPoint(rect.Right, rect.Top);
            canvas.DrawLine(p0, p1, gridPaint);

            // With the plot running from 50 to 330, the middle grid line falls at 190.
            float yMid = (rect.Top + yBottom) / 2;
            SKPoint p2 = new SKPoint(xLeft, yMid);
            SKPoint p3 = new SKPoint(rect.Right, yMid);
            canvas.DrawLine(p2, p3, gridPaint);

            SKPoint p4 = new SKPoint(xLeft, yBottom);
            SKPoint p5 = new SKPoint(rect.Right, yBottom);
            canvas.DrawLine(p4, p5, gridPaint);


            //now we have the left edge of the plot area
            //we can draw the max and mid and min Y axis labels

            SKPaint yAxisLabelsPaint = ChartPaints.YAxisLabelsPaint;
            // Labels are centered on the 50-pixel axis strip at x 25, with baselines 10 pixels
            // below each grid line.
            float x = ChartParameters.YAxisLabelsSectionWidth / 2;
            string labelMax = yAxisMax.ToString("0");
            SKPoint textLocationMax = new SKPoint(x, rect.Top + 10);
            canvas.DrawText(labelMax, textLocationMax, yAxisLabelsPaint);

            // The middle label shows at most one decimal, so a max of 180 prints 90.
            string midLabel = (yAxisMax / 2).ToString("0.#");
            SKPoint textLocationMid = new SKPoint(x, yMid + 10);
            canvas.DrawText(midLabel, textLocationMid, yAxisLabelsPaint);

            string minLabel = 0.ToString("0");
            SKPoint textLocationMin = new SKPoint(x, yBottom + 10);
            canvas.DrawText(minLabel, textLocationMin, yAxisLabelsPaint);

        }


    }
}

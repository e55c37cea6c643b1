/*
 * Plots the ten zones inside the main chart rectangle: zone numbers along the bottom, three grid
 * lines with labels, one coloured bar per actual yield, and a polyline through the target yields.
 * Both series share one y scale, whose top is the larger of the two maxima passed through
 * RoundUpToNearest10 and whose bottom is fixed at 0. Each zone's column is (width - 50) / 10 wide,
 * and the bars, line points and zone labels all sit on the same column centres.
 */
using System.Collections.Generic;
using CropRecordsPCL.Helper;
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ActualVsTargetYieldByZoneChart;

public static class MainChartDrawer
{
    public static void DrawMainChart(
          SKCanvas canvas
        , SKRect rect
        , List<double> targetYields
        , List<double> actualYields
    )
    {

        // With the 500 pixel chart width this gives 45 pixels per zone.
        float plotColumnWidth = (rect.Width - ChartParameters.YAxisLabelsSectionWidth) / 10;

        DrawZone1To10Labels(canvas, rect, plotColumnWidth);

        // Only the maximum is used; the axis bottom stays at 0 whatever the minimum is.
        ChartMaxAndMin maxMinVals = ChartDataMaxAndMinCalculator.GetChartDataMaxAndMin(targetYields, actualYields);
        double yAxisMax = maxMinVals.Max.RoundUpToNearest10();
        
        DrawHorizontalGridLinesAndLabels(canvas, rect, yAxisMax);
            
        // Bars are drawn before the target line so the line stays visible on top of them.
        DrawYieldBars(canvas, rect, plotColumnWidth, actualYields, yAxisMax);

        DrawTargetYieldLine(canvas, rect, targetYields, yAxisMax, plotColumnWidth);
    }

    private static void DrawYieldBars(
          SKCanvas canvas
        , SKRect rect
        , float plotColumnWidth
        , List<double> actualYields
        , double yAxisMax
    )
    {
        for (int z = 1; z <= 10; z++)
        {
            DrawSingleYieldBar(
                  canvas
                , rect
                , plotColumnWidth
                , z
                , actualYields[z - 1]
                , yAxisMax
            );
        }
    }

    /// <summary>
    /// The bar spans its zone centre plus or minus YieldBarWidth, with centres at 50 + (z - 0.5) *
    /// plotColumnWidth. At 45 pixels per zone that is 72.5 for zone 1 and 477.5 for zone 10. The x
    /// position ignores rect.Left, which the generator sets to 0.
    /// </summary>
    private static void DrawSingleYieldBar(
          SKCanvas canvas
        , SKRect rect
        , float plotColumnWidth
        , int z
        , double yield
        , double yAxisMax
    )
    {
        // the yield bar x (left and right) coords
        float xLineCenter = ChartParameters.YAxisLabelsSectionWidth + (z - 0.5f) * plotColumnWidth;
        float xLeft = xLineCenter - ChartParameters.YieldBarWidth;
        float xRight = xLineCenter + ChartParameters.YieldBarWidth;

        float heightOfPlotSection = rect.Height - ChartParameters.Zone1To10LabelsSectionHeight;

        // the yield bar y (top and bottom) coords
        float yBottom = rect.Bottom - ChartParameters.Zone1To10LabelsSectionHeight;

        double percentOfTotalHeightForThisBar = yield / yAxisMax;
        // The bar height is the yield's share of yAxisMax times the plot height. With the main
        // rect from 50 to 370, the plot height is 280 and the base is 330, so a yield of 150 on a
        // 200 axis gives a top of 50 + 280 * 0.25 = 120.
        float yTop = (float)(rect.Top + heightOfPlotSection * (1 - percentOfTotalHeightForThisBar));

        SKRect yieldBarRect = new SKRect(xLeft, yTop, xRight, yBottom);

        // Zone z takes paint z - 1 from the ten-entry palette.
        canvas.DrawRect(yieldBarRect, ChartPaints.YieldBarPaints[z - 1]);
    }

    private static void DrawTargetYieldLine(
          SKCanvas canvas
        , SKRect rect
        , List<double> targetYields
        , double yAxisMax
        , float plotColumnWidth
    )
    {
        List<SKPoint> yieldGoalPoints = Get10TargetYieldPoints(rect, targetYields, yAxisMax, plotColumnWidth);

        DrawListOfPointsAsLine(canvas, yieldGoalPoints);
    }

    private static List<SKPoint> Get10TargetYieldPoints(
          SKRect rect
        , List<double> targetYields
        , double yAxisMax
        , float plotColumnWidth
    )
    {
        List<SKPoint> yieldGoalPoints = new List<SKPoint>();

        for (int z = 1; z <= 10; z++)
        {
            SKPoint yieldGoalEndPoint = GetYieldGoalSKPointForZone(
                  rect
                , targetYields[z - 1]
                , yAxisMax
                , plotColumnWidth
                , z
            );

            yieldGoalPoints.Add(yieldGoalEndPoint);
        }

        return yieldGoalPoints;
    }

    /// <summary>
    /// Uses the same centre and scale as DrawSingleYieldBar, so each target point lands at the
    /// height a bar of that yield would reach.
    /// </summary>
    private static SKPoint GetYieldGoalSKPointForZone(
          SKRect rect
        , double targetYield
        , double yAxisMax
        , float plotColumnWidth
        , int z
    )
    {
        float heightOfPlotSection = rect.Height - ChartParameters.Zone1To10LabelsSectionHeight;
        float xCenter = ChartParameters.YAxisLabelsSectionWidth + (z - 0.5f) * plotColumnWidth;

        double percentOfTotalheightForThisBar = targetYield / yAxisMax;
        float yHeight = (float)(rect.Top + heightOfPlotSection * (1 - percentOfTotalheightForThisBar));

        return new SKPoint(xCenter, yHeight);
    }

    private static void DrawListOfPointsAsLine(
          SKCanvas canvas
        , List<SKPoint> points
    )
    {
        SKPath path = new SKPath();

        // start the full line on the first point
        path.MoveTo(points[0]);

        // Expects the ten points from Get10TargetYieldPoints. It moves to point 0 and joins points
        // 1 to 9 into one open path stroked with the goal line paint.
        for (int z = 1; z <= 9; z++)
        {
            path.LineTo(points[z]);
        }

        canvas.DrawPath(path, ChartPaints.YieldGoalLinePaint);
    }

    private static void DrawZone1To10Labels(
          SKCanvas canvas
        , SKRect rect
        , float plotColumnWidth
    )
    {
        SKPaint zone1To10LabelsPaint = ChartPaints.Zone1to10LabelsSKPaint;

        for (int z = 1; z <= 10; z++)
        {
            // this is still the center of the bar since we need to center on that
            float xCenter = ChartParameters.YAxisLabelsSectionWidth + (z - 0.5f) * plotColumnWidth;

            // Zone numbers share the bar centres and have their baseline 10 pixels above the rect
            // bottom, inside the 40 pixel label band.
            SKPoint yieldGoalStartPoint = new SKPoint(xCenter, rect.Bottom - 10);

            canvas.DrawText($"{z}", yieldGoalStartPoint, zone1To10LabelsPaint);
        }
    }

    private static void DrawHorizontalGridLinesAndLabels(
          SKCanvas canvas
        , SKRect rect
        , double yAxisMax
    )
    {
        // create margin line at the x labels where the bar chart is plotted
        SKPaint gridLinesPaint = ChartPaints.HorizontalGridLinesPaint;

        float xPlotAreaBegins = ChartParameters.YAxisLabelsSectionWidth + rect.Left;
        // The y of the zero grid line: 40 pixels above rect.Bottom, matching the bar base.
        float xAxisLabelEnd = rect.Bottom - ChartParameters.Zone1To10LabelsSectionHeight;

        // top grid line
        SKPoint topGridLineStartPoint = new SKPoint(xPlotAreaBegins, rect.Top);
        SKPoint topGridLineEndPoint = new SKPoint(rect.Right, rect.Top);
        canvas.DrawLine(topGridLineStartPoint, topGridLineEndPoint, gridLinesPaint);

        // middle grid line
        float mid = (rect.Top + xAxisLabelEnd) / 2;

        // The middle line lies halfway between the top and zero lines, at 190 with the generator's
        // rect, and is labelled with half the axis maximum.
        SKPoint lowerGridLineStartPoint = new SKPoint(xPlotAreaBegins, mid);
        SKPoint lowerGridLineEndPoint = new SKPoint(rect.Right, mid);
        canvas.DrawLine(lowerGridLineStartPoint, lowerGridLineEndPoint, gridLinesPaint);

        // 0 grid line
        SKPoint bottomGridLineStartPoint = new SKPoint(xPlotAreaBegins, xAxisLabelEnd);
        SKPoint bottomGridLineEndPoint = new SKPoint(rect.Right, xAxisLabelEnd);
        canvas.DrawLine(bottomGridLineStartPoint, bottomGridLineEndPoint, gridLinesPaint);

        // Labels are centred in the 50 pixel column and dropped 10 pixels below each line's y so
        // they sit roughly on it.
        SKPaint labelsPaint = ChartPaints.YAxisLabelsPaint;

        // centered in the y axis label area
        float xLabel = ChartParameters.YAxisLabelsSectionWidth / 2;

        // Top yctis label
        {
            string topLabelString = yAxisMax.ToString("0");
            SKPoint topLabelPoint = new SKPoint(xLabel, rect.Top + 10);
            canvas.DrawText(topLabelString, topLabelPoint, labelsPaint);
        }

        // middle yctis label
        {
            // The "0.#" format keeps one decimal place, so a maximum of 205 would give 102.5,
            // while the top label uses "0".
            string middleLabelString = (yAxisMax / 2).ToString("0.#");
            SKPoint middleLabelPoint = new SKPoint(xLabel, mid + 10);
            canvas.DrawText(middleLabelString, middleLabelPoint, labelsPaint);
        }

        // bottom "0" label
        {
            string bottomLabelString = "0";
            SKPoint bottomLabelPoint = new SKPoint(xLabel, xAxisLabelEnd + 10);
            canvas.DrawText(bottomLabelString, bottomLabelPoint, labelsPaint);
        }
    }
}

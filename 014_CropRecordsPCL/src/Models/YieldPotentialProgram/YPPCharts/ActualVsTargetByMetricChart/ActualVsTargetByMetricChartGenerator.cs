/*
 * Renders an ActualVsTargetByMetricChartData as a PNG. DrawChart rejects empty or non-positive
 * data, paints a white bitmap, hands a rectangle inset 2 pixels to DrawGraph, and then saves the
 * bitmap through Bitmap_Helper. DrawGraph snaps the largest value up to a whole number of axis
 * intervals and reserves a title band above and a label band below. It draws labelled horizontal
 * grid lines, then one column per item, with an actual bar and a target bar side by side, rotated
 * series labels, and the item's metric name above.
 */
using System;
using System.Globalization;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.Extensions;
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ActualVsTargetByMetricChart;

[SRDISingleton]
public class ActualVsTargetByMetricChartGenerator
{
    public bool DrawChart(string filePath, ActualVsTargetByMetricChartData data)
    {
        return DrawChart(filePath, data, ActualVsTargetByMetricChartParameters.Default);
    }
    
    public bool DrawChart(string filePath, ActualVsTargetByMetricChartData data, ActualVsTargetByMetricChartParameters parameters)
    {
        // Returning false here also keeps a zero or negative maximum away from the interval lookup
        // and from the divisions by yAxisMax in DrawGraph. No file is written in that case.
        if (!data.IsValid() || data.GetLargestValue() <= 0)
        {
            return false;
        }
        
        // create bitmap of chart
        SKImageInfo imageInfo = new SKImageInfo(parameters.TotalWidth, parameters.TotalHeight);
        using SKBitmap bitmap = new SKBitmap(imageInfo);  // set pixel size to original image size
        // The canvas is disposed before saving, so all drawing is finished on the bitmap when it
        // is written. The bitmap itself is released when the method returns.
        using (SKCanvas canvas = new SKCanvas(bitmap))
        {
            canvas.Clear(SKColors.White);
            float canvasMargin = 2f;
            SKRect graphSection = new SKRect(canvasMargin, canvasMargin, parameters.TotalWidth - canvasMargin, parameters.TotalHeight - canvasMargin);
            DrawGraph(canvas, graphSection, data, parameters);
        }
        
        Bitmap_Helper.SaveSKBitmapAsPNG(bitmap, filePath);
        return true;
    }

    private void DrawGraph(SKCanvas canvas, SKRect graphSection, ActualVsTargetByMetricChartData data, ActualVsTargetByMetricChartParameters parameters)
    {
        SKPaint textPaint = SkiaSharpExtensions.TextPaint();
        SKPaint linePaint = SkiaSharpExtensions.GraphPaint();
        SKPaint gridLinePaint = SkiaSharpExtensions.GraphPaint(SKColors.LightGray);
        
        // determine y axis range, interval, and step size
        double yAxisMin = 0;
        double yAxisMax = data.GetLargestValue();
        // The interval comes from GraphExtensions, and the axis is then snapped to multiples of
        // it. For example, a largest value of 173 with an interval of 50 gives a maximum of 200
        // and four steps.
        double yAxisInterval = GraphExtensions.GetYAxisInterval(yAxisMax);
        yAxisMin = Math.Floor(yAxisMin / yAxisInterval) * yAxisInterval;
        yAxisMax = Math.Ceiling(yAxisMax / yAxisInterval) * yAxisInterval;
        
        // section out parts of the graph canvas
        float yAxisLabelWidth =50 + textPaint.MeasureText(yAxisMax.ToString(CultureInfo.InvariantCulture));
        float titleHeight = 100;
        float labelHeight = 100;
        float yAxisTitlePadding = 5;
        float yAxisLabelPadding = 20;
        // The y-axis label area takes a fixed 50 pixels plus the width of the top label text on
        // the left. The title band (100) and the metric label band (100) are cut from the top and
        // the bottom.
        float graphWidth = graphSection.Width - yAxisLabelWidth;
        float graphRight = graphSection.Right;
        float graphLeft = graphSection.Left + yAxisLabelWidth;
        float graphBottom = graphSection.Bottom - labelHeight;
        float graphTop = graphSection.Top + titleHeight;
        
        // draw title
        SkiaSharpExtensions.DrawTitleSection(canvas, new SKRect(graphLeft, 0, graphRight, titleHeight), data.Title, data.SubTitle);
        
        // draw y axis title
        SkiaSharpExtensions.DrawRotatedText(canvas, yAxisLabelPadding, (graphBottom - graphTop) / 2 + textPaint.MeasureText(data.YAxisTitle), data.YAxisTitle, -90, textPaint);
        
        // draw y axis labels
        float stepCount = (float)((yAxisMax - yAxisMin) / yAxisInterval);
        // Pixels per interval. The label loop starts at graphSection.Bottom minus labelHeight,
        // which is graphBottom, and reaches graphTop when i equals stepCount.
        float yAxisPixelStep = (graphBottom - graphTop) / stepCount;
        float yAxisLabelX = (float) (graphLeft - yAxisLabelPadding);
        for (int i = 0; i <= stepCount; i++)
        {
            float yAxisLabelY = graphSection.Bottom - labelHeight - i * yAxisPixelStep;
            canvas.DrawText((yAxisMin + i * yAxisInterval).ToString(CultureInfo.InvariantCulture), yAxisLabelX, yAxisLabelY + textPaint.TextSize / 2, textPaint);
            
            // draw graph line at y axis label
            canvas.DrawLine(graphLeft, yAxisLabelY, graphRight, yAxisLabelY, gridLinePaint);
        }
        
        // begin drawing bar items
        float columnWidth = graphWidth / data.Data.Count;
        // barWidth is used as the gap between bars, not as a bar's width. Each column holds gap,
        // actual bar, gap, target bar, gap, so a 200 pixel column gets bars (200 - 30) / 2 = 85
        // wide.
        float barWidth = 10;
        float graphX = graphLeft;
        float graphY = (graphBottom - graphTop);
        
        SKPaint paint = SkiaSharpExtensions.GraphPaint();
        
        SKPaint textPaintSmall = SkiaSharpExtensions.TextPaint(14);
        
        float actualLabelWidth = textPaintSmall.MeasureText(data.ActualTitle);
        float targetLabelWidth = textPaintSmall.MeasureText(data.TargetTitle);
        float bottomPadding = Math.Max(actualLabelWidth, targetLabelWidth);
        
        foreach (ActualVsTargetByMetricItem item in data.Data)
        {
            // calculate actual bar width
            float actualBarWidth = (columnWidth - barWidth * 3) / 2;
            
            // bar actual and target
            float actualBarY = graphBottom - (float)(graphY * item.Actual / yAxisMax);
            // A value equal to yAxisMax reaches graphTop and zero stays on graphBottom. For
            // example, with a plot height of 280, an actual of 150 on a 200 axis puts the bar top
            // 210 pixels above graphBottom.
            float targetBarY = graphBottom - (float)(graphY * item.Target / yAxisMax);
            
            SKRect actualRect = new SKRect(
                graphX + barWidth,
                actualBarY,
                graphX + barWidth + actualBarWidth,
                graphBottom
            );
            
            SKRect targetRect = new SKRect(
                actualRect.Right + barWidth,
                targetBarY,
                actualRect.Right + barWidth + actualBarWidth,
                graphBottom
            );
            
            canvas.DrawRect(actualRect, paint.SetPaintColor(parameters.ActualColor));
            canvas.DrawRect(targetRect, paint.SetPaintColor(parameters.TargetColor));
            
            SkiaSharpExtensions.DrawRotatedText(canvas, actualRect.MidX, graphBottom + actualLabelWidth + yAxisTitlePadding, data.ActualTitle, -90, textPaintSmall);
            SkiaSharpExtensions.DrawRotatedText(canvas, targetRect.MidX, graphBottom + targetLabelWidth + yAxisTitlePadding, data.TargetTitle, -90, textPaintSmall);
            // The metric name goes to DrawWrappedText with the column width and the column's
            // centre x, placed yAxisLabelPadding above graphTop.
            SkiaSharpExtensions.DrawWrappedText(canvas, columnWidth, graphX + columnWidth / 2, graphTop - yAxisLabelPadding, item.Metric, textPaint); 
            
            // A separator is drawn at the left edge of each column, reaching below the axis by the
            // taller series label. The line after the loop closes the last column.
            canvas.DrawLine(graphX, graphTop - yAxisLabelPadding, graphX, graphBottom + bottomPadding, linePaint);
            graphX += columnWidth;
        }

        canvas.DrawLine(graphX, graphTop - yAxisLabelPadding, graphX, graphBottom + bottomPadding, linePaint);
        canvas.DrawLine(graphLeft, graphBottom, graphRight, graphBottom, linePaint);
    }
}

/*
 * Renders an AverageYieldByFieldChartData as a PNG bar chart in which each crop group gets a block
 * of adjacent field bars in its own colour and a matching legend entry on the right. DrawChart
 * validates the data, paints a white bitmap and passes a 2 pixel inset rectangle to DrawGraph.
 * DrawGraph builds the y axis the same way as the actual-versus-target chart, then walks the
 * groups left to right, sorting each group's bars from highest to lowest value. The bitmap is
 * saved through Bitmap_Helper after the canvas is disposed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.Extensions;
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.AverageYieldByFieldChart;

[SRDISingleton]
public class AverageYieldByFieldChartGenerator
{
    public bool DrawChart(string filePath, AverageYieldByFieldChartData data)
    {
        return DrawChart(filePath, data, AverageYieldByFieldChartParameters.Default);
    }
    
    /// <summary>
    /// Returns false without creating a file when the data fails IsValid or has no value above
    /// zero; otherwise the PNG is written to filePath and true is returned.
    /// </summary>
    public bool DrawChart(string filePath, AverageYieldByFieldChartData data, AverageYieldByFieldChartParameters parameters)
    {
        if (!data.IsValid() || data.GetLargestValue() <= 0)
        {
            return false;
        }
        
        // create bitmap of chart
        SKImageInfo imageInfo = new SKImageInfo(parameters.TotalWidth, parameters.TotalHeight);
        using SKBitmap bitmap = new SKBitmap(imageInfo);  // set pixel size to original image size
        using (SKCanvas canvas = new SKCanvas(bitmap))
        {
            canvas.Clear(SKColors.White);
            float canvasMargin = 2f;
            SKRect graphSection = new SKRect(canvasMargin, canvasMargin, parameters.TotalWidth - canvasMargin, parameters.TotalHeight - canvasMargin);
            DrawGraph(canvas, graphSection, data);
        }
        
        Bitmap_Helper.SaveSKBitmapAsPNG(bitmap, filePath);
        
        return true;
    }

    private void DrawGraph(SKCanvas canvas, SKRect graphSection, AverageYieldByFieldChartData data)
    {
        SKPaint textPaint = SkiaSharpExtensions.TextPaint();
        SKPaint textPaintSmall = SkiaSharpExtensions.TextPaint(14);
        SKPaint linePaint = SkiaSharpExtensions.GraphPaint();
        SKPaint gridLinePaint = SkiaSharpExtensions.GraphPaint(SKColors.LightGray);
        
        // determine y axis range, interval, and step size
        double yAxisMin = 0;
        double yAxisMax = data.GetLargestValue();
        double yAxisInterval = GraphExtensions.GetYAxisInterval(yAxisMax);
        yAxisMin = Math.Floor(yAxisMin / yAxisInterval) * yAxisInterval;
        // Snaps the maximum up to a whole number of intervals. A largest value of 173 with an
        // interval of 50 gives 200 and four labelled steps above zero.
        yAxisMax = Math.Ceiling(yAxisMax / yAxisInterval) * yAxisInterval;
        
        // section out parts of the graph canvas
        float yAxisLabelWidth =50 + textPaint.MeasureText(yAxisMax.ToString(CultureInfo.InvariantCulture));
        float titleHeight = 100;
        float labelHeight = 100;
        float yAxisTitlePadding = 5;
        float yAxisLabelPadding = 20;
        float legendWidth = 10;
        // Width reserved on the right for the legend: the longest crop name plus the 10 pixel
        // swatch and three 5 pixel paddings. The plot's right edge is pulled in by this amount.
        float legendHeight = textPaintSmall.MeasureText(data.GetLongestCropName()) + legendWidth + yAxisTitlePadding * 3;
        
        float graphWidth = graphSection.Width - yAxisLabelWidth - legendHeight;
        float graphRight = graphSection.Right - legendHeight;
        float graphLeft = graphSection.Left + yAxisLabelWidth;
        float graphBottom = graphSection.Bottom - labelHeight;
        float graphTop = graphSection.Top + titleHeight;
        
        // draw title
        SkiaSharpExtensions.DrawTitleSection(canvas, new SKRect(graphLeft, 0, graphRight, titleHeight), data.Title, data.SubTitle);
        
        // draw y axis title
        SkiaSharpExtensions.DrawRotatedText(canvas, yAxisLabelPadding, (graphBottom - graphTop) / 2 + textPaint.MeasureText(data.YAxisTitle), data.YAxisTitle, -90, textPaint);
        
        // draw y axis labels
        float stepCount = (float)((yAxisMax - yAxisMin) / yAxisInterval);
        float yAxisPixelStep = (graphBottom - graphTop) / stepCount;
        float yAxisLabelX = (float) (graphLeft - yAxisLabelPadding);
        for (int i = 0; i <= stepCount; i++)
        {
            // graphSection.Bottom minus labelHeight equals graphBottom, so step 0 lands on the
            // axis and the last step lands on graphTop.
            float yAxisLabelY = graphSection.Bottom - labelHeight - i * yAxisPixelStep;
            canvas.DrawText((yAxisMin + i * yAxisInterval).ToString(CultureInfo.InvariantCulture), yAxisLabelX, yAxisLabelY + textPaint.TextSize / 2, textPaint);
            
            // draw graph line at y axis label
            canvas.DrawLine(graphLeft, yAxisLabelY, graphRight, yAxisLabelY, gridLinePaint);
        }
        
        // begin drawing bar items
        float graphX = graphLeft;
        float graphY = (graphBottom - graphTop);
        
        // field labels are limited to the label section height
        float longestFieldNameWidth = textPaintSmall.MeasureText(data.GetLongestFieldName());
        // Field labels are limited to the 100 pixel label band. When a field name is longer, the
        // limit is 100, and each label is passed to TruncateLabel with this limit.
        float fieldLabelHeight = longestFieldNameWidth > labelHeight ? labelHeight : longestFieldNameWidth;
        
        // bars share the graph width evenly
        float barSpacing = 4;
        float valueCount = data.GetValueCount();
        // Each bar gets a slot of barWidth + barSpacing, so when GetValueCount matches the number
        // of bars drawn, the slots fill graphWidth exactly. For 700 pixels and 10 bars, barWidth
        // is (700 - 40) / 10 = 66.
        float barWidth = (graphWidth - barSpacing * valueCount) / valueCount;
        // groupIndex counts only non-empty groups, because empty ones are skipped before it is
        // incremented, so colours and legend rows stay contiguous.
        int groupIndex = 0;
        
        // draw each crop group with its field bars
        foreach (KeyValuePair<string,List<AverageYieldByFieldItem>> kvp in data.Data)
        {
            if (kvp.Value.Count == 0) continue;
            
            // calculate actual column width
            float outerColumnWidth = (barWidth + barSpacing) * kvp.Value.Count;
            
            // order by greatest value
            List<AverageYieldByFieldItem> items = kvp.Value.OrderByDescending(x => x.Value).ToList();
        
            // The group's colour comes from GetZoneColor by groupIndex and is used for both its
            // bars and its legend swatch.
            SKPaint paint = SkiaSharpExtensions.GraphPaint( SkiaSharpExtensions.GetZoneColor(groupIndex));
        
            // draw legend entry for the group
            SKRect FieldGroupTextPosition = new SKRect(graphRight  + yAxisTitlePadding,
                graphTop  + (groupIndex * (legendWidth * 2)), 
                graphRight + yAxisTitlePadding + legendWidth,
                graphTop + (groupIndex * (legendWidth * 2)) + legendWidth );
            // Legend rows are stacked 20 pixels apart starting at graphTop. Each row is a 10 pixel
            // square with the crop name to its right, its baseline at the square's bottom.
            canvas.DrawRect(FieldGroupTextPosition, paint);
            canvas.DrawText(kvp.Key, FieldGroupTextPosition.Right + yAxisTitlePadding, FieldGroupTextPosition.Bottom, textPaintSmall);
            
            // draw graph line at start of columns
            canvas.DrawLine(graphX, graphTop - yAxisLabelPadding, graphX, graphBottom + fieldLabelHeight, linePaint);
            
            // draw bar
            float outerGraphX = graphX;
            foreach (AverageYieldByFieldItem item in items)
            {
                // A value equal to yAxisMax reaches graphTop, and zero stays on graphBottom.
                float itemY = (float)(graphY * item.Value / yAxisMax);
                
                // The bar runs from barSpacing into its slot up to barWidth, so its painted width
                // is barWidth minus barSpacing: 62 pixels in the example above.
                SKRect rect = new SKRect(
                    outerGraphX + barSpacing,
                    graphBottom - itemY,
                    outerGraphX + barWidth,
                    graphBottom
                );
            
                canvas.DrawRect(rect, paint);
                string itemLabel = GraphExtensions.TruncateLabel(fieldLabelHeight, item.Field, "...", textPaintSmall);
                float barTextWidth = textPaintSmall.MeasureText(itemLabel);
                SkiaSharpExtensions.DrawRotatedText(canvas, rect.MidX + barSpacing, graphBottom + barTextWidth + yAxisTitlePadding, itemLabel, -90, textPaintSmall);
                
                // Slots advance by barWidth + barSpacing, the same unit that outerColumnWidth
                // multiplies by the group's bar count, so graphX after the group matches where the
                // next group starts.
                outerGraphX += barWidth + barSpacing;
            }
            
            // increment graph top x
            graphX += outerColumnWidth;
            groupIndex++;
        }

        // draw graph line at end of columns
        canvas.DrawLine(graphX, graphTop - yAxisLabelPadding, graphX, graphBottom + fieldLabelHeight, linePaint);
        
        // draw x axis line
        canvas.DrawLine(graphLeft, graphBottom, graphRight, graphBottom, linePaint);
    }
}

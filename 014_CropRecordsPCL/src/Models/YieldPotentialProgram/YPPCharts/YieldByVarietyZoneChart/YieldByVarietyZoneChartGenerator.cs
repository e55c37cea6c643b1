/*
 * Renders a yield-by-variety PNG. The dictionary's entries become equal-width columns, drawn in
 * the order the dictionary enumerates them. Each column holds ten zone points, placed horizontally
 * by zone number and vertically by average yield. DrawChart first validates the data, then paints
 * a white bitmap, lays out the title, the y-axis gridlines and the columns inside a 2-pixel
 * border, and saves the image. It returns false and writes no file when the data is invalid.
 */
using CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.Extensions;
using SkiaSharp;
using System.Globalization;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldByVarietyZoneChart;

[SRDISingleton]
public class YieldByVarietyZoneChartGenerator
{
    public bool DrawChart(string filePath, YieldByVarietyZoneChartData data)
    {
        return DrawChart(filePath, data, YieldByVarietyZoneChartParameters.Default);
    }

    public bool DrawChart(string filePath, YieldByVarietyZoneChartData data, YieldByVarietyZoneChartParameters parameters)
    {
        // An invalid dataset returns before any bitmap is created, so callers can rely on false
        // meaning that no file was written.
        if (!data.IsValid())
        {
            return false;
        }

        var bitmap = new SKBitmap((new SKImageInfo(parameters.TotalWidth, parameters.TotalHeight)));
        using SKCanvas canvas = new(bitmap);
        canvas.Clear(SKColors.White);
        float border = 2;
        SKRect graphSection = new(border, border, parameters.TotalWidth - border, parameters.TotalHeight - border);
        
        DrawGraph(canvas, graphSection, data);

        Bitmap_Helper.SaveSKBitmapAsPNG(bitmap, filePath, 100);
        return true;
    }

    private void DrawGraph(SKCanvas canvas, SKRect graphSection, YieldByVarietyZoneChartData data)
    {
        var paint = SkiaSharpExtensions.TextPaint();
        var lines = SkiaSharpExtensions.GraphPaint();
        var lineThin = SkiaSharpExtensions.GraphPaint(SKColors.LightGray, strokeWidth: 1);

        // The y range spans every item in every variety, so all columns share one scale.
        double min = data.Data.Min(kvp => kvp.Value.Min(x => x.YieldAverage));
        double max = data.Data.Max(kvp => kvp.Value.Max(x => x.YieldAverage));
        double yInterval = GraphExtensions.GetYAxisInterval(max);
        // Widens the range outward to whole multiples of the interval. For example, with min 43,
        // max 187 and an interval of 20, the range becomes 40 to 200.
        min = Math.Floor(min / yInterval) * yInterval;
        max = Math.Ceiling(max / yInterval) * yInterval;
        float headerSectionHight = 100;


        // The margin width grows with the measured text of the top label, so longer maximum values
        // push the plot area to the right.
        float yLabelsHeight = 50 + paint.MeasureText(max.ToString(CultureInfo.InvariantCulture)); // Width allocated for Y-axis labels and title
        float xLabelsWidth = 50;
        float yAxisTitleWidth = 20;
        float chartWidth = graphSection.Width - yLabelsHeight;


        float chartRight = graphSection.Right;
        float chartLeft = graphSection.Left + yLabelsHeight;
        float chartBottom = graphSection.Bottom - xLabelsWidth;
        float chartTop = graphSection.Top + headerSectionHight;

        //draw Title area
        canvas.DrawTitleSection(new SKRect(chartLeft, 0, chartRight, headerSectionHight), data.Title, data.SubTitle);


        //y axis title
        canvas.DrawRotatedText(yAxisTitleWidth, (chartBottom - chartTop) / 2 + paint.MeasureText(data.YAxisTitle), data.YAxisTitle, -90, paint);


        double yLineCount = (max - min) / yInterval;
        // Continuing the example, (200-40)/20 gives 8 gridline steps, and the plot height divided
        // by 8 is the pixel gap between gridlines.
        float yLineSpacing = (chartBottom - chartTop) / (float)yLineCount;

        float xLabelX = chartLeft - yAxisTitleWidth;
        //Draw Horizontal Axis Lines and Value, Min to Max
        for (int i = 0; i <= yLineCount; i++)
        {
            // i = 0 is the bottom gridline at the rounded minimum; each step moves up one
            // interval.
            float y = chartBottom - (i * yLineSpacing);

            //Draw Axis Labels
            canvas.DrawText((min + (i * yInterval)).ToString(CultureInfo.InvariantCulture), 
                xLabelX, 
                y + paint.TextSize / 2, 
                paint);

            // Draw horizontal lines (the grid base)
            canvas.DrawLine(chartLeft,
                y,
                chartRight,
                y,
                lineThin);
        }

        //draw bars, labels and section separater
        var barWidth = chartWidth / data.Data.Count;
        // Each column is split into ten slots, one per zone.
        var boxWidth = barWidth / 10;
        var xPos = chartLeft;
        var headHeight = chartBottom - chartTop;


        SKPaint graphPaint = SkiaSharpExtensions.GraphPaint();
        foreach (var item in data.Data)
        {
            // The variety name is wrapped to the column width and centred above the plot.
            canvas.DrawWrappedText(barWidth, xPos + (barWidth) / 2, chartTop - yAxisTitleWidth, item.Key, paint);


            canvas.DrawLine(xPos, chartTop - yAxisTitleWidth, xPos, chartBottom + yAxisTitleWidth, lines);
            var zoneItems = item.Value.OrderBy(x => x.Zone);
            foreach (var element in zoneItems)
            {
                // Centres each zone in its slot. For example, zone 3 with a slot width of 30 lands
                // 75 pixels into the column.
                float x = xPos + (element.Zone - 0.5f) * boxWidth;

                // Maps the yield linearly from the rounded min/max range to plot height. For
                // example, a yield of 120 in a 40–200 range sits halfway up.
                float y = (float)(chartBottom - (((element.YieldAverage - min) / (max - min)) * headHeight));
                // Zone numbers start at 1, while the color lookup is indexed from 0.
                canvas.DrawCircle(new SKPoint(x, y), 7, graphPaint.SetPaintColor(SkiaSharpExtensions.GetZoneColor(element.Zone - 1)));

                canvas.DrawText(element.Zone.ToString(), x, chartBottom + yAxisTitleWidth, paint);
            }
            xPos += barWidth;
        }

        // After the loop, xPos is the right edge of the last column, so this closes the final
        // column.
        canvas.DrawLine(xPos, chartTop - yAxisTitleWidth, xPos, chartBottom + yAxisTitleWidth, lines);
        canvas.DrawLine(chartLeft, chartBottom, chartRight, chartBottom, lines);
    }
}

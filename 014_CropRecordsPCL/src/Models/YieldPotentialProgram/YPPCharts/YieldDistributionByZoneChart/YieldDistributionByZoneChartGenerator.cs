using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.Extensions;
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldDistributionByZoneChart;

[SRDISingleton]
public class YieldDistributionByZoneChartGenerator
{
    /// <summary>
    /// Returns false with no file written when there are no rows; otherwise saves a PNG and returns
    /// true.
    /// </summary>
    public bool DrawChart(string filePath, YieldDistributionByZoneChartData data, YieldDistributionByZoneChartParameters parameters)
    {
        if (!data.IsValid())
        {
            return false;
        }

        int imageWidth = parameters.CalculateImageWidth();
        // Height depends on the row count because row height shrinks as rows are added.
        int totalHeight = parameters.CalculateTotalHeight(data.Rows.Count);

        var bitmap = new SKBitmap(new SKImageInfo(imageWidth, totalHeight));
        int rowHeight = parameters.GetRowHeight(data.Rows.Count);

        using var canvas = new SKCanvas(bitmap);
        canvas.Clear(SKColors.White);
        // All drawing below uses logical units; the scale turns them into pixels, so width in
        // logical units is imageWidth divided by the scale.
        canvas.Scale(parameters.ScaleFactor);

        // Calculate min/max for heatmap scaling
        double minValue = data.GetMinValue();
        double maxValue = data.GetMaxValue();

        // Draw chart elements
        float currentY = 0;
        float logicalWidth = imageWidth / parameters.ScaleFactor;

        // Each section step moves currentY down by its own height, so these calls must keep this
        // top-to-bottom order.
        DrawTitleSection(canvas, logicalWidth, parameters, data, ref currentY);
        DrawSuperHeader(canvas, parameters, ref currentY);
        DrawHeaderRow(canvas, parameters, ref currentY);

        foreach (var row in data.Rows)
        {
            DrawDataRow(canvas, parameters, row, rowHeight, minValue, maxValue, ref currentY);
        }

        // currentY is passed by value because nothing is drawn after the description.
        DrawDescription(canvas, logicalWidth, parameters, data.DescriptionParagraph, currentY);

        Bitmap_Helper.SaveSKBitmapAsPNG(bitmap, filePath, 100);
        return true;
    }

    private static void DrawTitleSection(SKCanvas canvas, float logicalWidth,
        YieldDistributionByZoneChartParameters parameters, YieldDistributionByZoneChartData data, ref float currentY)
    {
        var titleRect = new SKRect(0, 0, logicalWidth, parameters.TitleSectionHeight);
        canvas.DrawTitleSection(titleRect, data.Title, null);
        currentY = parameters.TitleSectionHeight;
    }

    private static void DrawSuperHeader(SKCanvas canvas, YieldDistributionByZoneChartParameters parameters, ref float currentY)
    {
        SKPaint superHeaderPaint = SkiaSharpExtensions.TextPaint(size: 20, color: SKColors.DimGray, SKTextAlign.Center);

        int zoneSectionStart = parameters.FieldNameColumnWidth;
        // The ten zone columns start right after the field name column.
        int zoneSectionEnd = zoneSectionStart + (10 * parameters.ZoneColumnWidth);
        float zoneCenterX = (zoneSectionStart + zoneSectionEnd) / 2f;

        // The +5 moves the baseline down so the text looks vertically centered in the band.
        canvas.DrawText("Zone", zoneCenterX, currentY + parameters.SuperHeaderHeight / 2f + 5, superHeaderPaint);
        currentY += parameters.SuperHeaderHeight;
    }

    private static void DrawHeaderRow(SKCanvas canvas, YieldDistributionByZoneChartParameters parameters, ref float currentY)
    {
        SKPaint headerPaint = SkiaSharpExtensions.TextPaint(size: 20, color: SKColors.Black);
        SKPaint centeredHeaderPaint = SkiaSharpExtensions.TextPaint(size: 20, color: SKColors.Black, SKTextAlign.Center);
        SKPaint borderPaint = SkiaSharpExtensions.GraphPaint(SKColors.Black, 1.5f);

        float textY = currentY + parameters.HeaderHeight / 2f + 5;

        // Draw "Field Name" label in the first column
        canvas.DrawText("Field Name", 10, textY, headerPaint);

        // Draw zone labels 1-10
        for (int z = 0; z < 10; z++)
        {
            // Center of zone column z; with the defaults zone 1 sits at 350 + 55 = 405.
            float x = parameters.FieldNameColumnWidth + z * parameters.ZoneColumnWidth + parameters.ZoneColumnWidth / 2f;
            canvas.DrawText((z + 1).ToString(), x, textY, centeredHeaderPaint);
        }

        // Bottom border line
        float tableRight = parameters.FieldNameColumnWidth + 10 * parameters.ZoneColumnWidth;
        canvas.DrawLine(0, currentY + parameters.HeaderHeight, tableRight, currentY + parameters.HeaderHeight, borderPaint);

        currentY += parameters.HeaderHeight;
    }

    private static void DrawDataRow(
        SKCanvas canvas,
        YieldDistributionByZoneChartParameters parameters,
        YieldDistributionByZoneRow row,
        int rowHeight,
        double minValue,
        double maxValue,
        ref float currentY)
    {
        // Calculate font size based on row height (scale down when more rows)
        // 34px rows get size 18, smaller rows get proportionally smaller fonts (min 12)
        int fontSize = rowHeight >= 34 ? 18 : Math.Max(12, rowHeight / 2 + 1);

        SKPaint textPaint = SkiaSharpExtensions.TextPaint(size: fontSize, color: SKColors.Black);
        SKPaint gridPaint = SkiaSharpExtensions.GraphPaint(new SKColor(200, 200, 200), 0.5f);  // Light gray for horizontal
        SKPaint verticalGridPaint = SkiaSharpExtensions.GraphPaint(new SKColor(180, 180, 180), 0.5f);  // Slightly darker for vertical

        float textY = currentY + rowHeight / 2f + 4;

        // Truncate field label if too long
        string displayLabel = GraphExtensions.TruncateLabel(parameters.FieldNameColumnWidth - 15, row.FieldLabel, paint: textPaint);

        canvas.DrawText(displayLabel, 10, textY, textPaint);

        // Draw left border for field column (vertical line starting from top of row)
        canvas.DrawLine(parameters.FieldNameColumnWidth, currentY, parameters.FieldNameColumnWidth, currentY + rowHeight, verticalGridPaint);

        // Draw zone values with heatmap colors
        for (int z = 0; z < 10; z++)
        {
            float cellX = parameters.FieldNameColumnWidth + z * parameters.ZoneColumnWidth;
            float cellRight = cellX + parameters.ZoneColumnWidth;

            double value = row.ZoneValues[z];
            // Only positive values get a colored cell; zero or negative means no data.
            if (value > 0)
            {
                // Calculate heat map color
                var bgColor = GetHeatMapColor(value, minValue, maxValue);

                // Draw cell background
                var cellPaint = new SKPaint { Color = bgColor, Style = SKPaintStyle.Fill };
                // The cell fill is drawn first so the grid lines drawn after it stay visible on
                // top.
                canvas.DrawRect(cellX, currentY, parameters.ZoneColumnWidth, rowHeight, cellPaint);

                // Draw value text with contrasting color
                SKColor textColor = GetTextColorForBackground(bgColor);
                var valuePaint = SkiaSharpExtensions.TextPaint(size: fontSize, color: textColor, SKTextAlign.Center);
                float valueX = cellX + parameters.ZoneColumnWidth / 2f;

                // Values are printed with one decimal place.
                canvas.DrawText(value.ToString("F1"), valueX, textY, valuePaint);
            }
            else
            {
                // No data - show dash
                var noDataPaint = SkiaSharpExtensions.TextPaint(size: fontSize, color: SKColors.Gray, SKTextAlign.Center);
                float valueX = cellX + parameters.ZoneColumnWidth / 2f;
                canvas.DrawText("-", valueX, textY, noDataPaint);
            }

            // Draw vertical border on right edge of each cell
            canvas.DrawLine(cellRight, currentY, cellRight, currentY + rowHeight, verticalGridPaint);
        }

        // Draw bottom border line
        float tableRight = parameters.FieldNameColumnWidth + 10 * parameters.ZoneColumnWidth;
        canvas.DrawLine(0, currentY + rowHeight, tableRight, currentY + rowHeight, gridPaint);

        currentY += rowHeight;
    }

    private static void DrawDescription(SKCanvas canvas, float logicalWidth,
        YieldDistributionByZoneChartParameters parameters, string description, float currentY)
    {
        if (string.IsNullOrEmpty(description))
        {
            return;
        }

        SKPaint descPaint = SkiaSharpExtensions.TextPaint(size: 18, color: SKColors.DimGray);

        float descY = currentY + 20;
        float maxWidth = logicalWidth - 20;
        canvas.DrawWrappedText(maxWidth, 10, descY, description, descPaint);
    }

    /// <summary>
    /// Generate a heat map color from red (low) through light gray (100% of average) to green (high).
    /// </summary>
    private static SKColor GetHeatMapColor(double value, double minValue, double maxValue)
    {
        // Values at or below 100% shade from red toward light gray,
        // values above 100% shade from light gray toward green
        double normalized;
        if (value <= 100)
        {
            // Map [minValue, 100] to [0, 1]
            normalized = minValue < 100 ? (value - minValue) / (100 - minValue) : 1.0;
            normalized = Math.Clamp(normalized, 0, 1.0);

            // Red to light gray: R constant at 230, G increases from 100 to 230, B increases from 50 to 230
            int r = 230;
            // For example with minValue 60, a value of 80 gives normalized 0.5, so g = 165 and b =
            // 140.
            byte g = (byte)(100 + (130 * normalized));
            byte b = (byte)(50 + (180 * normalized));
            return new SKColor((byte)r, g, b);
        }
        else
        {
            // Map [100, maxValue] to [0, 1]
            normalized = maxValue > 100 ? (value - 100) / (maxValue - 100) : 0;
            normalized = Math.Clamp(normalized, 0.0, 1.0);

            // Light gray to green: R decreases from 230 to 50, G decreases from 230 to 160, B decreases from 230 to 50
            byte r = (byte)(230 - (180 * normalized));
            byte g = (byte)(230 - (70 * normalized));
            byte b = (byte)(230 - (180 * normalized));

            return new SKColor(r, g, b);
        }
    }

    /// <summary>
    /// Returns black or white font color.
    /// </summary>
    private static SKColor GetTextColorForBackground(SKColor bgColor)
    {
        // Calculate luminance (w3c definition)
        double luminance = (0.299 * bgColor.Red + 0.587 * bgColor.Green + 0.114 * bgColor.Blue) / 255.0;
        return luminance < 0.5 ? SKColors.White : SKColors.Black;
    }
}

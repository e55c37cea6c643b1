/*
 * Renders a list of bars to a PNG file with SkiaSharp. Save converts the requested millimetre size
 * to pixels and draws on a surface twice that size, scaled by 2 so all layout uses target pixels.
 * It then stacks fixed bands: the title at the top, bars from y 60 down to 40 px above the bottom,
 * a row of bar titles below them, and the horizontal axis label on the last line. Bars and their
 * labels are placed by tiling the same width into equal columns, so the nth label sits under the
 * nth bar. Subclasses fill the public properties and BarGraphData before Save is called.
 */
using CropRecordsPCL.Reports.GraphGeneration.GenericBarGraphs;
using SkiaSharp;

namespace CropRecordsPCL.Reports.GraphGeneration;

public abstract class ElnoRexBarGraph
{
    public string Title { get; set; } = "";
    public string VerticalAxisLabel { get; set; } = "";
    public string HorizontalAxisLabel { get; set; } = "";

    // Font sizes
    private readonly float _titleHeight = 20;
    private readonly float _axisLabelHeight = 20;

    public string DataValueUnit { get; set; } = "";
    public long ImageWidth { get; set; }
    public long ImageHeight { get; set; }
    public double MaxValue { get; set; }
    public List<GenericBarGraphData> BarGraphData { get; set; } = new();

    /// <summary>
    /// Returns true once the bytes are written; encoding or file errors surface as exceptions, and
    /// no path returns false. Example: 160 mm at 96 dpi gives 160 * 96 / 25.4 = 604.7, truncated to
    /// 604 px, and a 1208 px wide surface.
    /// </summary>
    public bool Save(string filePath, float targetWidthMm, float targetHeightMm, float dpi = 96f)
    {
        // Convert mm to pixels at the given DPI
        int widthPx = (int)(targetWidthMm * dpi / 25.4f);
        int heightPx = (int)(targetHeightMm * dpi / 25.4f);

        // Create higher resolution surface for better quality
        var scale = 2f;
        int surfaceWidth = (int)(widthPx * scale);
        int surfaceHeight = (int)(heightPx * scale);

        using var surface = SKSurface.Create(new SKImageInfo(surfaceWidth, surfaceHeight));
        SKCanvas canvas = surface.Canvas;

        // Scaling by the same factor lets every drawing call below use widthPx and heightPx
        // coordinates while the output PNG has twice the pixel count in each direction.
        canvas.Scale(scale);

        // Set background
        canvas.Clear(SKColors.White);

        // Add Title
        DrawTitle(canvas, Title, _titleHeight, widthPx, heightPx);
        // Add Horizontal axis label
        DrawHorizontalAxisLabel(canvas, HorizontalAxisLabel, _axisLabelHeight, widthPx, heightPx);


        // Add Bars
        var barsBounds = new SKRect(0, 60, widthPx, heightPx - 40);
        // Bars occupy the space from y 60, below the 20 px title, down to 40 px above the bottom,
        // which leaves room for the label row and the axis label.
        DrawBars(canvas, BarGraphData, barsBounds, MaxValue);

        // The label row spans the 20 px band directly under the bars and ends 20 px above the
        // bottom, where the horizontal axis label's baseline sits.
        var xAxisLabelBounds = new SKRect(0, heightPx - 40, widthPx, heightPx - 20);
        DrawXAxisLabels(canvas, BarGraphData, xAxisLabelBounds);


        // Save to file
        using (var image = surface.Snapshot())
        using (var data = image.Encode(SKEncodedImageFormat.Png, 100))
        {
            File.WriteAllBytes(filePath, data.ToArray());
            return true;
        }
    }

    private static void DrawTitle(SKCanvas canvas, string title, float titleHeight, float width, float height)
    {
        using var titlePaint = new SKPaint
        {
            TextSize = titleHeight,
            Typeface = SKTypeface.FromFamilyName("sans-serif", SKFontStyle.Bold),
            IsAntialias = true,
            Color = SKColors.Black,
            Style = SKPaintStyle.Fill,
            TextAlign = SKTextAlign.Center,
            LcdRenderText = true,
            SubpixelText = true,
            HintingLevel = SKPaintHinting.Full
        };

        // The baseline is placed at the text size, so the title's top lands near the top edge;
        // centred alignment makes x the middle of the image.
        canvas.DrawText(title, width / 2, titlePaint.TextSize, titlePaint);
    }

    private static void DrawHorizontalAxisLabel(SKCanvas canvas, string axisLabel, float axisLabelHeight, float width, float height)
    {
        using var axisPaint = new SKPaint
        {
            TextSize = axisLabelHeight,
            IsAntialias = true,
            Typeface = SKTypeface.FromFamilyName("Sans Serif", SKFontStyle.Bold),
            Color = SKColors.Black,
            Style = SKPaintStyle.Fill,
            TextAlign = SKTextAlign.Center,
            LcdRenderText = true,
            SubpixelText = true,
            HintingLevel = SKPaintHinting.Full
        };

        canvas.DrawText(axisLabel, width / 2, height - 1, axisPaint);
    }

    /// <summary>
    /// Bars are scaled against the largest DataValue in the list, and an empty list makes Max throw
    /// before anything is drawn.
    /// </summary>
    private static void DrawBars(SKCanvas canvas, List<GenericBarGraphData> barGraphData, SKRect bounds, double maxValue)
    {
        var barBounds = TileSKRectHorizontally(bounds, barGraphData.Count);

        int index = 0;
        var largestValue = barGraphData.Max(x => x.DataValue);
        foreach (var singleBar in barGraphData)
        {
            var thisBarBounds = barBounds[index];
            DrawSingleBarGraph(canvas, thisBarBounds, singleBar, largestValue);
            index++;
        }
    }

    private static void DrawSingleBarGraph(SKCanvas canvas, SKRect singleBarBounds, GenericBarGraphData barGraphData, double maxValue)
    {
        // Example: for bounds from y 60 to 260, a value of 30 against a largest value of 60 gives
        // 0.5, so the top moves 0.5 of 200 down to 160 and the bar fills 160 to 260. The largest
        // value always spans the full height.
        var percentOfMax = Convert.ToSingle(barGraphData.DataValue / maxValue);
        var barBounds = GetBottomXPercentOfRectangle(singleBarBounds, 1 - percentOfMax);

        // Create and size the objects needed
        using var barPaint = new SKPaint
        {
            IsAntialias = false,
            Style = SKPaintStyle.Fill,
            Color = barGraphData.Color.WithAlpha(255),
            FilterQuality = SKFilterQuality.None
        };

        canvas.DrawRect(barBounds, barPaint);

        // Because maxValue here is the largest value, a chart whose biggest bar is under 10 prints
        // every value with one decimal (7.3); otherwise values are rounded to whole numbers (45).
        var isSmallValue = maxValue < 10;


        using var valuePaint = new SKPaint
        {
            Color = SKColors.Black,
            IsAntialias = true,
            TextSize = 14,
            TextAlign = SKTextAlign.Center,
            Typeface = SKTypeface.FromFamilyName("Sans Serif", SKFontStyle.Bold)
        };

        float x = barBounds.Left + barBounds.Width / 2;
        // The value text baseline sits 5 px above the bar's top, so the number is drawn in the
        // space above the bar.
        float y = barBounds.Top - 5;

        string valueText = isSmallValue ? barGraphData.DataValue.ToString("0.0") : barGraphData.DataValue.ToString("0");

        canvas.DrawText(valueText, x, y, valuePaint);

    }

    private static void DrawXAxisLabels(SKCanvas canvas, List<GenericBarGraphData> barGraphData, SKRect bounds)
    {
        // Uses the same tiling as DrawBars over the same width, which keeps each label centred
        // under its bar.
        var barBounds = TileSKRectHorizontally(bounds, barGraphData.Count);

        int index = 0;

        foreach (var barGraphDatum in barGraphData)
        {
            var thisBarBounds = barBounds[index];

            DrawSingleXAxisLabel(canvas, thisBarBounds, barGraphDatum);
            index++;
        }
    }

    private static void DrawSingleXAxisLabel(SKCanvas canvas, SKRect singleXAxisLabelBounds, GenericBarGraphData barGraphData)
    {
        // Text size is the band height minus 2 (18 for the 20 px band from Save), and the baseline
        // is the band's bottom edge.
        using var axisLabelPaint = new SKPaint
        {
            TextSize = singleXAxisLabelBounds.Height - 2,
            Typeface = SKTypeface.FromFamilyName("Sans Serif", SKFontStyle.Bold),
            IsAntialias = true,
            Color = SKColors.Black,
            IsStroke = false,
            TextAlign = SKTextAlign.Center
        };

        float x = singleXAxisLabelBounds.Left + singleXAxisLabelBounds.Width / 2;
        float y = singleXAxisLabelBounds.Top + singleXAxisLabelBounds.Height;

        canvas.DrawText(barGraphData.Title, x, y, axisLabelPaint);
    }

    // Utility: Split SKRect into equal horizontal parts
    private static List<SKRect> TileSKRectHorizontally(SKRect skRect, int numberOfTiles)
    {
        var rects = new List<SKRect>();
        // Example: a 600 px wide rectangle in 4 tiles gives 150 px columns starting at 0, 150, 300
        // and 450. With 0 tiles the loop does not run and the list is empty.
        float tileWidth = skRect.Width / numberOfTiles;
        float x = skRect.Left;

        for (int i = 0; i < numberOfTiles; i++)
        {
            var tileRect = new SKRect(x, skRect.Top, x + tileWidth, skRect.Bottom);
            rects.Add(tileRect);
            x += tileWidth;
        }

        return rects;
    }

    // Utility: Get bottom X% of a rectangle
    private static SKRect GetBottomXPercentOfRectangle(SKRect skRect, float percent)
    {
        // percent is the fraction removed from the top, not the part kept: 0.25 on a rectangle
        // from 100 to 300 gives a new top at 150.
        float newTop = skRect.Top + (skRect.Bottom - skRect.Top) * percent;
        return new SKRect(skRect.Left, newTop, skRect.Right, skRect.Bottom);
    }
}

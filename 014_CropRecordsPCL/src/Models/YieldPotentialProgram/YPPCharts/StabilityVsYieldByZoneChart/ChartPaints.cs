/*
 * Holds shared SkiaSharp paints for chart drawing: a line paint, bar fills, text paints for title,
 * legend, zone labels and axis labels, and a grid-line paint. Each property returns the same
 * static instance on every access, so changing a paint's settings affects every chart that uses
 * it. The ten per-zone bar paints are built once, when the type is first initialised, from the
 * standard zone colors.
 */
using CropRecordsPCL.SwatMaps;
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.StabilityVsYieldByZoneChart;

public static class ChartPaints
{
    public static SKPaint YieldGoalLinePaint { get; } = new()
    {
        Style = SKPaintStyle.Stroke,
        Color = SKColors.Black,
        StrokeWidth = 4,
        StrokeJoin = SKStrokeJoin.Round,
        StrokeCap = SKStrokeCap.Round,
        IsAntialias = true
    };

    public static SKPaint YieldBarPaint { get; } = new()
    {
        IsAntialias = true,
        Color = SKColors.LightGray,
        IsStroke = false
    };

    /// <summary>
    /// Filled by GetYieldBarPaints during static initialisation, so the color table is read only
    /// once per process.
    /// </summary>
    public static SKPaint[] YieldBarPaints { get; } = GetYieldBarPaints();


    public static SKPaint TitlePaint { get; } = new()
    {
        TextSize = 25,
        Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright),
        IsAntialias = true,
        Color = SKColors.Black,
        IsStroke = false,
        TextAlign = SKTextAlign.Center,
    };

    public static SKPaint LegendPaint { get; } = new()
    {
        TextSize = 25,
        Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright),
        IsAntialias = true,
        Color = SKColors.Black,
        IsStroke = false,
        TextAlign = SKTextAlign.Center,
    };

    public static SKPaint Zone1to10LabelsSKPaint { get; } = new()
    {
        TextSize = 20,
        Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Normal, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright), IsAntialias = true,
        Color = SKColors.Black,
        IsStroke = false,
        TextAlign = SKTextAlign.Center,
    };

    public static SKPaint HorizontalGridLinesPaint { get; } = new()
    {
        Style = SKPaintStyle.Stroke,
        Color = SKColors.LightGray,
        StrokeWidth = 1,
        StrokeJoin = SKStrokeJoin.Round,
        StrokeCap = SKStrokeCap.Round,
        IsAntialias = true, // Smooth edges for the line and circle
    };

    public static SKPaint YAxisLabelsPaint { get; } = new SKPaint() { TextSize = 25, Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright), IsAntialias = true, Color = SKColors.Black, IsStroke = false, TextAlign = SKTextAlign.Center, };

    /// <summary>
    /// Builds one fill paint per zone, at indexes 0 to 9, matching the order of the colors returned
    /// by SwatMapColors.
    /// </summary>
    private static SKPaint[] GetYieldBarPaints()
    {
        SKPaint[] retval = new SKPaint[10];
        SKColor[] colors = SwatMapColors.Standard10ZoneSkColors();
        // If the color table does not hold exactly 10 entries, the array is still returned with 10
        // slots, but every slot is null.
        if (colors.Length != 10)
        {
            return retval;
        }

        for (int i = 0; i < 10; i++)
        {
            retval[i] = new SKPaint()
            {
                IsAntialias = true,
                Color = colors[i],
                IsStroke = false
            };
        }

        return retval;
    }
}

/*
 * Static SkiaSharp paints for the zone yield chart, built once when the class is first used and
 * shared by every drawing call, so changing one changes every later chart. The text paints are
 * centre-aligned, so the x passed to DrawText is the centre of the text.
 */
using CropRecordsPCL.SwatMaps;
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ActualVsTargetYieldByZoneChart;

public static class ChartPaints
{
    /// <summary>
    /// Black 4 pixel stroke shared by the target yield line in the chart and its sample in the
    /// legend, so the two match.
    /// </summary>
    public static SKPaint YieldGoalLinePaint { get; } = new SKPaint
    {
        Style = SKPaintStyle.Stroke,
        Color = SKColors.Black,
        StrokeWidth = 4,
        StrokeJoin = SKStrokeJoin.Round,
        StrokeCap = SKStrokeCap.Round,
        // Anti-aliasing makes the edges smooth
        IsAntialias = true
    };

    /// <summary>
    /// Light gray fill used for the yield sample in the legend; the bars themselves use
    /// YieldBarPaints.
    /// </summary>
    public static SKPaint YieldBarPaint { get; } = new SKPaint
    {
        IsAntialias = true,
        Color = SKColors.LightGray,
        IsStroke = false
    };

    /// <summary>
    /// MainChartDrawer indexes this by zone minus one, giving each zone's bar its colour from
    /// SwatMapColors' ten-zone palette.
    /// </summary>
    public static SKPaint[] YieldBarPaints { get; } = GetYieldBarPaints();

    private static SKPaint[] GetYieldBarPaints()
    {
        SKPaint[] retval = new SKPaint[10];

        SKColor[] swatMapColors = SwatMapColors.Standard10ZoneSkColors();

        // If the palette does not have exactly ten colours, all ten entries stay null.
        if (swatMapColors.Length != 10)
        {
            return retval;
        }

        for (int i = 0; i < 10; i++)
        {
            retval[i] = new SKPaint
            {
                IsAntialias = true,
                Color = swatMapColors[i],
                IsStroke = false,
            };
        }

        return retval;
    }

    public static SKPaint TitlePaint { get; } = new SKPaint()
    {
        TextSize = 25,
        Typeface = SKTypeface.FromFamilyName("Arial",
            SKFontStyleWeight.Bold,
            SKFontStyleWidth.Normal,
            SKFontStyleSlant.Upright),
        IsAntialias = true,
        Color = SKColors.Black,
        IsStroke = false,
        TextAlign = SKTextAlign.Center,
    };

    public static SKPaint LegendPaint { get; } = new SKPaint()
    {
        TextSize = 25,
        Typeface = SKTypeface.FromFamilyName("Arial",
            SKFontStyleWeight.Bold,
            SKFontStyleWidth.Normal,
            SKFontStyleSlant.Upright),
        IsAntialias = true,
        Color = SKColors.Black,
        IsStroke = false,
        TextAlign = SKTextAlign.Center,
    };

    public static SKPaint Zone1to10LabelsSKPaint { get; } = new SKPaint()
    {
        TextSize = 20,
        Typeface = SKTypeface.FromFamilyName("Arial",
            SKFontStyleWeight.Normal,
            SKFontStyleWidth.Normal,
            SKFontStyleSlant.Upright),
        IsAntialias = true,
        Color = SKColors.Black,
        IsStroke = false,
        TextAlign = SKTextAlign.Center,
    };

    /// <summary>
    /// One pixel light gray stroke for the three horizontal grid lines.
    /// </summary>
    public static SKPaint HorizontalGridLinesPaint { get; } = new SKPaint
    {
        Style = SKPaintStyle.Stroke,
        Color = SKColors.LightGray,
        StrokeWidth = 1,
        StrokeJoin = SKStrokeJoin.Round,
        StrokeCap = SKStrokeCap.Round,
        // Anti-aliasing makes the edges smooth
        IsAntialias = true
    };

    /// <summary>
    /// Centre alignment lets each y-axis label sit on the middle of the 50 pixel label column.
    /// </summary>
    public static SKPaint YAxisLabelsPaint { get; } = new SKPaint()
    {
        TextSize = 25,
        Typeface = SKTypeface.FromFamilyName("Arial",
            SKFontStyleWeight.Bold,
            SKFontStyleWidth.Normal,
            SKFontStyleSlant.Upright),
        IsAntialias = true,
        Color = SKColors.Black,
        IsStroke = false,
        TextAlign = SKTextAlign.Center,
    };
}

/*
 * Shared SkiaSharp paints for each element of the profit chart. Each is created once, when the
 * type is first used, and reused by every later chart, so changing a property at runtime affects
 * all charts drawn afterward. Actual profit is always black and expected profit light grey, in
 * both the bars and the legend swatches. Every text paint is bold Arial and centre-aligned, so the
 * x coordinate a drawer passes is the midpoint of the text.
 */
using CropRecordsPCL.Helper;
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ActualVsExpectedProfitChart;
public static class ChartPaints
{
    /// <summary>
    /// Stroke width is read from YieldBarWidth once, at initialisation, giving 10. Assigning
    /// YieldBarWidth later does not change this paint.
    /// </summary>
    public static SKPaint ActualProfitLinePaint { get; } = new SKPaint
    {
        Style = SKPaintStyle.Stroke,
        Color = SKColors.Black, 
        StrokeWidth = ChartParameters.YieldBarWidth / 2, 
        StrokeJoin = SKStrokeJoin.Round,
        StrokeCap = SKStrokeCap.Round,
        IsAntialias = true
    };

    /// <summary>
    /// LegendDrawer uses the two line paints for the legend swatches. Because they stroke rather
    /// than fill, each swatch appears as a thick outline in its series colour.
    /// </summary>
    public static SKPaint ExpectedProfitLinePaint { get; } = new SKPaint
    {
        Style = SKPaintStyle.Stroke,
        Color = new SKColor(200, 200, 200),
        StrokeWidth = ChartParameters.YieldBarWidth / 2,
        StrokeJoin = SKStrokeJoin.Round,
        StrokeCap = SKStrokeCap.Round,
        IsAntialias = true
    };

    /// <summary>
    /// This grey matches ExpectedProfitLinePaint, so the legend swatch and the expected bars share
    /// a colour.
    /// </summary>
    public static SKPaint ExpectedProfitBarPaint { get; } = new SKPaint
    {
        IsAntialias = true,
        Color = new SKColor(200, 200, 200),
        IsStroke = false
    };

    public static SKPaint ActualProfitBarPaint { get; } = new SKPaint
    {
        IsAntialias = true,
        Color = SKColors.Black,
        IsStroke = false
    };

    /// <summary>
    /// The summary text is drawn at half the chart width, which this centre alignment relies on.
    /// </summary>
    public static SKPaint SummaryPaint { get; } = new SKPaint
    {
        TextSize = ChartParameters.SummaryTextSize,
        Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright),
        IsAntialias = true,
        Color = SKColors.Black,
        IsStroke = false,
        TextAlign = SKTextAlign.Center
    };

    public static SKPaint TitlePaint { get; } = new SKPaint
    {
        TextSize = ChartParameters.TitleTextSize,
        Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright),
        IsAntialias = true,
        Color = SKColors.Black,
        IsStroke = false,
        TextAlign = SKTextAlign.Center
    };

    public static SKPaint LegendPaint { get; } = new SKPaint
    {
        TextSize = ChartParameters.LegendTextSize,
        Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright),
        IsAntialias = true,
        Color = SKColors.Black,
        IsStroke = false,
        TextAlign = SKTextAlign.Center
    };

    /// <summary>
    /// The size here is fixed at 25 rather than read from ChartParameters like the other text
    /// paints. The paint serves the zone numbers under each column.
    /// </summary>
    public static SKPaint Zone1to10LabelsSKPaint { get; } = new SKPaint
    {
        TextSize = 25,
        Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright),
        IsAntialias = true,
        Color = SKColors.Black,
        IsStroke = false,
        TextAlign = SKTextAlign.Center
    };


    /// <summary>
    /// Thin one-pixel grey lines, so the grid stays behind the black and grey bars visually.
    /// </summary>
    public static SKPaint HorizontalGridLinesPaint { get; } = new SKPaint
    {
        Style = SKPaintStyle.Stroke,
        Color = SKColors.LightGray,
        StrokeWidth = 1,
        StrokeJoin = SKStrokeJoin.Round,
        StrokeCap = SKStrokeCap.Round,
        IsAntialias = true
    };

    public static SKPaint YAxisLabelsPaint { get; } = new SKPaint
    {
        TextSize = ChartParameters.YAxisLabelsSize,
        Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright),
        IsAntialias = true,
        Color = SKColors.Black,
        IsStroke = false,
        TextAlign = SKTextAlign.Center
    };

}

/*
 * Shared SkiaSharp paints for the field-versus-farm-average chart, each built once as a static
 * property and reused on every draw. The two bar paints tell field bars from farm-average bars,
 * the thick line paint draws the legend's line sample, and the text paints set Arial size, weight
 * and alignment.
 */
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldVsFarmAverageByZoneChart
{
    public static class ChartPaints
    {
        /// <summary>
        /// A 10-pixel, round-capped stroke; LegendDrawer uses it for the short line sample drawn
        /// after the first label.
        /// </summary>
        public static SKPaint YieldGoalLinePaint { get; } = new SKPaint
        {
            Style = SKPaintStyle.Stroke,
            Color = SKColors.DarkGray,
            StrokeWidth = 10,
            StrokeJoin = SKStrokeJoin.Round,
            StrokeCap = SKStrokeCap.Round,
            IsAntialias = true,
        };

        /// <summary>
        /// The fill for the field yield bars and for the legend swatch.
        /// </summary>
        public static SKPaint YieldBarPaint { get; } = new SKPaint
        {

            IsAntialias = true,
            Color = SKColors.SeaGreen,
            IsStroke = false
        };

        /// <summary>
        /// The fill for the farm-average bars, which are drawn after the field bars.
        /// </summary>
        public static SKPaint FarmYieldBarPaint { get; } = new SKPaint
        {
            IsAntialias = true,
            Color = SKColors.DarkGray,
            IsStroke = false
        };

        public static SKPaint TitlePaint { get; } = new SKPaint
        {
            TextSize = 25,
            Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright),
            IsAntialias = true,
            Color = SKColors.Black,
            IsStroke = false,
            TextAlign = SKTextAlign.Center
        };

        /// <summary>
        /// Centered, so the x positions of the legend labels are text midpoints. The size 25
        /// repeats ChartParameters.LegendTextSize as a literal.
        /// </summary>
        public static SKPaint LegendPaint { get; } = new SKPaint
        {
            TextSize = 25,
            Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright),
            IsAntialias = true,
            Color = SKColors.Black,
            IsStroke = false,
            TextAlign = SKTextAlign.Center
        };

        /// <summary>
        /// Centered, so each zone number sits in the middle of its column.
        /// </summary>
        public static SKPaint Zone1to10LabelsSKPaint { get; } = new SKPaint
        {
            TextSize =  20,
            Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Normal, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright),
            IsAntialias = true,
            Color = SKColors.Black,
            IsStroke = false,
            TextAlign = SKTextAlign.Center
        };

        /// <summary>
        /// A thin light gray stroke for the three horizontal grid lines.
        /// </summary>
        public static SKPaint HorizontalGridLinesPaint { get; } = new SKPaint
        { 
            Style = SKPaintStyle.Stroke,
            Color = SKColors.LightGray,
            StrokeWidth = 1,
            StrokeJoin = SKStrokeJoin.Round,
            StrokeCap = SKStrokeCap.Round,
            IsAntialias = true,
        };

        /// <summary>
        /// Centered on the middle of the y-axis label strip.
        /// </summary>
        public static SKPaint YAxisLabelsPaint { get; } = new SKPaint
        {
            TextSize = 25,
            Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright),
            IsAntialias = true,
            Color = SKColors.Black,
            IsStroke = false,
            TextAlign = SKTextAlign.Center
        };
    }
}

/*
 * Holds the SkiaSharp paints for this chart's text, grid lines and bars as static properties, each
 * built once and then shared by every drawing call. The text paints set Arial size, weight and
 * alignment, and the alignment decides whether the x passed to DrawText is where the text starts
 * or where its middle falls.
 */
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldPercentOfAverageByZoneChart
{
    public static class ChartPaints
    {
        /// <summary>
        /// A 10-pixel, round-capped, dark gray stroke for drawing lines.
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
        /// A sea green fill, because IsStroke false fills shapes instead of outlining them.
        /// </summary>
        public static SKPaint YieldBarPaint { get; } = new SKPaint
        {

            IsAntialias = true,
            Color = SKColors.SeaGreen,
            IsStroke = false
        };

        public static SKPaint FarmYieldBarPaint { get; } = new SKPaint
        {
            IsAntialias = true,
            Color = SKColors.DarkGray,
            IsStroke = false
        };

        /// <summary>
        /// Centered, so the x that TitleDrawer passes is the middle of the title. The size 25
        /// repeats ChartParameters.TitleTextSize as a literal, so changing one does not change the
        /// other.
        /// </summary>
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
        /// Left-aligned, so LegendDrawer can start each label just right of its color swatch. The
        /// size 18 repeats ChartParameters.LegendTextSize as a literal.
        /// </summary>
        public static SKPaint LegendPaint { get; } = new SKPaint
        {
            TextSize = 18,
            Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright),
            IsAntialias = true,
            Color = SKColors.Black,
            IsStroke = false,
            TextAlign = SKTextAlign.Left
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

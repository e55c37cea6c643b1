/*
 * Shared paints for the expenses-vs-income chart. Each property is created once and returns the
 * same SKPaint instance on every read, so changing a property such as Color on one changes it for
 * every drawer that uses it. Text sizes repeat the values in ChartParameters, but the two are not
 * linked. Every text paint centres its text on the x passed to DrawText.
 */
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ExpensesVsIncomeChart
{
    public static class ChartPaints
    {
        /// <summary>
        /// The 22 px size matches ChartParameters.SummaryTextSize by value only.
        /// </summary>
        public static SKPaint SummaryPaint { get; } = new SKPaint
        {
            TextSize = 22,
            Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright),
            IsAntialias = true,
            Color = SKColors.Black,
            IsStroke = false,
            TextAlign = SKTextAlign.Center
        };
        /// <summary>
        /// Round joins and caps smooth the corners where the margin % segments meet at each zone
        /// dot.
        /// </summary>
        public static SKPaint MarginLinePaint { get; } = new SKPaint
        {
            Style = SKPaintStyle.Stroke,
            Color = new SKColor(160, 160, 160),
            StrokeWidth = 4,
            StrokeJoin = SKStrokeJoin.Round,
            StrokeCap = SKStrokeCap.Round,
            IsAntialias = true
        };
        /// <summary>
        /// Fills the dots on the margin line and the dot in its legend entry, in the same gray as
        /// the line.
        /// </summary>
        public static SKPaint MarginDotPaint { get; } = new SKPaint
        {
            Style = SKPaintStyle.Fill,
            Color = new SKColor(160, 160, 160),
            IsAntialias = true
        };
        /// <summary>
        /// The gray matches the margin line and dots, which ties the right-hand % labels to that
        /// series.
        /// </summary>
        public static SKPaint RightYAxisLabelsPaint { get; } = new SKPaint
        {
            TextSize = 25,
            Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright),
            IsAntialias = true,
            Color = new SKColor(160, 160, 160),
            IsStroke = false,
            TextAlign = SKTextAlign.Center
        };
        /// <summary>
        /// Fill only. It is used for the income bars and for the income legend swatch.
        /// </summary>
        public static SKPaint IncomeBarPaint { get; } = new SKPaint
        {
            IsAntialias = true,
            Color = new SKColor(34, 139, 34),
            IsStroke = false
        };
        /// <summary>
        /// Fill only. It is used for the expense bars and for the expense legend swatch.
        /// </summary>
        public static SKPaint ExpenseBarPaint { get; } = new SKPaint
        {
            IsAntialias = true,
            Color = new SKColor(246, 141, 35),
            IsStroke = false
        };
        /// <summary>
        /// The 35 px size matches ChartParameters.TitleTextSize by value only.
        /// </summary>
        public static SKPaint TitlePaint { get; } = new SKPaint
        {
            TextSize = 35,
            Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright),
            IsAntialias = true,
            Color = SKColors.Black,
            IsStroke = false,
            TextAlign = SKTextAlign.Center
        };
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
        /// Draws the zone numbers 1 to 10 beneath the bar columns.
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
        /// Gridlines are 1 px and light gray, so they stay behind the bars visually without
        /// competing with them.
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
        /// <summary>
        /// Draws the left-axis value labels, which are centred in the left label column.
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

/*
 * Shared SkiaSharp paints for the percent of target yield chart: a light gray fill for acre bars,
 * a black outline, bold centered title text, smaller left-aligned label text and a thin dark
 * vertical grid stroke. Each is one static instance, so a property change affects every later use.
 */
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.PercentOfTargetYieldAchievedByAcresChart
{
    public static class ChartPaints
    {
        static public SKPaint BarGraphPaint { get; } =
            new SKPaint
            { IsAntialias = true,
                Color = SKColors.LightGray,
            IsStroke = false
        };

        /// <summary>
        /// IsStroke true makes shapes drawn with this paint outlines only.
        /// </summary>
        static public SKPaint BarGraphBorderPaint { get; } =
           new SKPaint
           {
               IsAntialias = true,
               Color = SKColors.Black,
               IsStroke = true
           };


        static public SKPaint TitlePaint { get; } =
           new SKPaint
           {
               TextSize = 25,
               Typeface = SKTypeface.FromFamilyName (
                "Arial",
                SKFontStyleWeight.Bold,
                SKFontStyleWidth.Normal,
                SKFontStyleSlant.Upright),

               IsAntialias = true,
               Color = SKColors.Black,
               IsStroke = false,
               TextAlign = SKTextAlign.Center
           };

        /// <summary>
        /// Left alignment makes DrawText's x the start of the text; the row labels and tick labels
        /// rely on this for their fixed offsets.
        /// </summary>
        static public SKPaint ChartLabelPaint { get; } =
           new SKPaint
           {
               TextSize = 16,
               Typeface = SKTypeface.FromFamilyName(
                "Arial",
                SKFontStyleWeight.Normal,
                SKFontStyleWidth.Normal,
                SKFontStyleSlant.Upright),

               IsAntialias = true,
               Color = SKColors.Black,
               IsStroke = false,
               TextAlign = SKTextAlign.Left
           };


        /// <summary>
        /// A one-pixel stroke for the four vertical lines drawn by
        /// MainChartDrawer.DrawChartGridLines.
        /// </summary>
        static public SKPaint VerticalGridLinesPaint { get; } =
            new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = SKColors.DarkSlateGray,
                StrokeWidth = 1,
                StrokeJoin = SKStrokeJoin.Round,
                StrokeCap = SKStrokeCap.Round,
                IsAntialias = true
            };


    }
}

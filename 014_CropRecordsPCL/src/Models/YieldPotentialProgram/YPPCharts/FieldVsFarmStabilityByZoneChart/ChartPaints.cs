/*
 * Holds the shared SkiaSharp paints for the field versus farm stability chart: fill paints for
 * bars and legend swatches, a thick round-capped stroke for the farm line, text paints for the
 * title, legend, axis and zone labels, and a thin stroke for grid lines. Each is a single static
 * instance created once, so changing a property on one affects every later drawing that uses it.
 */
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.FieldVsFarmStabilityByZoneChart
{
    public static class ChartPaints
    {
        /// <summary>
        /// A solid fill (IsStroke false), used for the field stability bar sample in the legend.
        /// </summary>
        static public SKPaint FieldStabilityPaint { get; } =
            new SKPaint
            {
                IsAntialias = true,
                Color = new SKColor(90, 169, 70),
                IsStroke = false
            };

        /// <summary>
        /// Uses the same RGB value as AverageFarmStabilityLinePaint, so the filled and stroked
        /// forms of the farm series match in color.
        /// </summary>
        static public SKPaint AverageFarmStabilityPaint { get; } =
            new SKPaint
            {
                IsAntialias = true,
                Color = new SKColor(251, 190, 31),
                IsStroke = false
            };





        /// <summary>
        /// A 10-pixel stroke with round joins and caps; the legend draws its farm stability sample
        /// line with it.
        /// </summary>
        static public SKPaint AverageFarmStabilityLinePaint { get; } =
          new SKPaint
          {
              Style = SKPaintStyle.Stroke,
              Color = new SKColor(251, 190, 31),
              StrokeWidth = 10,
              StrokeJoin = SKStrokeJoin.Round,
              StrokeCap = SKStrokeCap.Round,
              IsAntialias = true
          };

        static public SKPaint TitlePaint { get; } =
           new SKPaint
           {
               TextSize = 25,
               Typeface = SKTypeface.FromFamilyName(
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
        /// Center alignment makes the x passed to DrawText the middle of the text, which
        /// LegendDrawer relies on when it places labels at fractions of the legend width.
        /// </summary>
        static public SKPaint LegendPaint { get; } =
           new SKPaint
           {
               TextSize = 25,
               Typeface = SKTypeface.FromFamilyName(
                "Arial",
                SKFontStyleWeight.Bold,
                SKFontStyleWidth.Normal,
                SKFontStyleSlant.Upright),

               IsAntialias = true,
               Color = SKColors.Black,
               IsStroke = false,
               TextAlign = SKTextAlign.Center
           };

        static public SKPaint YAxisLabelsPaint { get; } =
          new SKPaint
          {
              TextSize = 25,
              Typeface = SKTypeface.FromFamilyName(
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
        /// Regular weight at size 20, smaller and lighter than the other text paints at 25.
        /// </summary>
        static public SKPaint Zone1to10LabelsSKPaint { get; } =
        new SKPaint
        {
            TextSize = 20,
            Typeface = SKTypeface.FromFamilyName(
             "Arial",
             SKFontStyleWeight.Normal,
             SKFontStyleWidth.Normal,
             SKFontStyleSlant.Upright),

            IsAntialias = true,
            Color = SKColors.Black,
            IsStroke = false,
            TextAlign = SKTextAlign.Center
        };


        /// <summary>
        /// A one-pixel light gray stroke.
        /// </summary>
        static public SKPaint HorizontalGridLinesPaint { get; } =
            new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = SKColors.LightGray,
                StrokeWidth = 1,
                StrokeJoin = SKStrokeJoin.Round,
                StrokeCap = SKStrokeCap.Round,
                IsAntialias = true
            };


    }
}

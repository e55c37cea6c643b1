/*
 * Renders a horizontal color-scale legend as a 1200×250 PNG and writes it to legendFilePath,
 * replacing any existing file. The title is centered near the top, and ten 100-pixel swatches run
 * beneath it from dark brown to darkest green. Value labels mark the minimum, the midpoint and the
 * maximum of the range. All layout is computed from the fixed canvas width and the measured title
 * height.
 */
using System.IO;
using SkiaSharp;

namespace CropRecordsPCL.Reports.SkiaReportGenerators
{
    public static class SkiaReportGenerators
    {
        public static void CreateLegend(string legendFilePath, float minValue, float maxValue, string title)
        {
            // Ranges topping out below 5 get one decimal place in their labels, and larger ones
            // are rounded to whole numbers: with min 0 and max 3 the midpoint shows "1.5", while
            // with max 30 it shows "15".
            bool isSimple = (maxValue < 5f) ? true : false;

            SKColor[] colors = new SKColor[]
            {
                new SKColor(75, 55, 28, 255),      // Dark Brown
                new SKColor(121, 92, 52, 255),     // Brown A
                new SKColor(154, 123, 79, 255),    // Brown B
                new SKColor(200, 255, 200, 255),   // Light Green 1
                new SKColor(140, 255, 140, 255),   // Light Green 2
                new SKColor(30, 250, 30, 255),     // Green A
                new SKColor(0, 200, 0, 255),       // Green B
                new SKColor(0, 150, 0, 255),       // Green C
                new SKColor(0, 100, 0, 255),       // Dark Green A
                new SKColor(0, 65, 0, 255)         // Darkest Green
            };

            // Ten swatches of 100 px fill 1000 px, so startX is (1200 - 1000) / 2 = 100, which
            // centers the bar on the canvas.
            int totalWidth = colors.Length * 100;
            int startX     = (1200 - totalWidth) / 2;
            float range    = maxValue - minValue;
            // Each swatch covers a tenth of the range; for 0 to 50 the step is 5, and the middle
            // label (i = 5) reads 25.
            float step     = range / colors.Length;

            using (var surface = SKSurface.Create(new SKImageInfo(1200, 250)))
            {
                var canvas = surface.Canvas;
                canvas.Clear(SKColors.White);

                var rectFill = new SKPaint
                {
                    Style = SKPaintStyle.Fill
                };

                var rectStroke = new SKPaint
                {
                    Color       = SKColors.Black,
                    Style       = SKPaintStyle.Stroke,
                    StrokeWidth = 2
                };

                var tickPaint = new SKPaint
                {
                    Color       = SKColors.Black,
                    Style       = SKPaintStyle.Stroke,
                    StrokeWidth = 2
                };

                var textPaint = new SKPaint
                {
                    Color       = SKColors.Black,
                    TextSize    = 48f,
                    IsAntialias = true,
                    Typeface    = SKTypeface.FromFamilyName(
                        "Sans Serif",
                        SKFontStyleWeight.Bold,
                        SKFontStyleWidth.Normal,
                        SKFontStyleSlant.Upright),
                    TextAlign   = SKTextAlign.Center,
                    Style       = SKPaintStyle.Fill
                };

                var placardTextPaint = new SKPaint
                {
                    Color       = SKColors.Black,
                    TextSize    = 60f,
                    IsAntialias = true,
                    Typeface    = SKTypeface.FromFamilyName(
                        "Sans Serif",
                        SKFontStyleWeight.Bold,
                        SKFontStyleWidth.Normal,
                        SKFontStyleSlant.Upright),
                    TextAlign   = SKTextAlign.Center,
                    Style       = SKPaintStyle.Fill
                };

                SKRect placardTextBounds = new SKRect();
                placardTextPaint.MeasureText(title, ref placardTextBounds);
                float gapSize       = 50f;
                // The swatch row's top is derived from the measured title height, so a taller
                // title pushes the swatches down; a title 40 px high puts it at 50 + 40 - 25 = 65.
                float rectTopEdgeY  = gapSize + placardTextBounds.Height - 25;

                // Draw title text near the top center of canvas
                float titleX = 600;
                // DrawText treats y as the text baseline, so the title's glyphs extend above y =
                // 50.
                float titleY = gapSize;

                canvas.DrawText(
                    title,
                    titleX,
                    titleY,
                    placardTextPaint);

                for (int i = 0; i < colors.Length; i++)
                {
                    // Swatch i spans from x = 100 + 100·i to 100 px further right.
                    float x = startX + (i * 100);
                    rectFill.Color = colors[i];

                    var rect = new SKRect(x, rectTopEdgeY, x + 100, rectTopEdgeY + 100);
                    canvas.DrawRect(rect, rectFill);
                    canvas.DrawRect(rect, rectStroke);

                    // Draw tick marks & labels
                    if (i == 0 || i == (colors.Length / 2))
                    {
                        // Only the first and middle swatches get a 10-px tick below their left
                        // edge; the right end gets its own tick on the last pass.
                        canvas.DrawLine(x, rectTopEdgeY + 100, x, rectTopEdgeY + 100 + 10, tickPaint);
                    }
                    else
                    {
                        // The start and end points coincide here, so the other swatches show no
                        // visible tick.
                        canvas.DrawLine(x, rectTopEdgeY + 100, x, rectTopEdgeY + 100, tickPaint);
                    }

                    if (i == 0 || i == colors.Length / 2 || i == colors.Length - 1)
                    {
                        // The last label uses maxValue directly, because minValue + 9 * step would
                        // fall one step short. It is placed at the swatch's right edge so it lines
                        // up with the closing tick.
                        float value = (i == colors.Length - 1) ? maxValue : minValue + i * step;
                        string format = (isSimple) ? value.ToString("0.0") : value.ToString("0");
                        float textX = (i == colors.Length - 1) ? x + 100 : x;
                        // Labels sit 50 px below the swatch bottom and are centered on their x,
                        // because textPaint uses center alignment.
                        canvas.DrawText(format, textX, rectTopEdgeY + 100 + 50, textPaint);
                    }

                    if (i == colors.Length - 1)
                    {
                        canvas.DrawLine(x + 100, rectTopEdgeY + 100, x + 100, rectTopEdgeY + 100 + 10, tickPaint);
                    }
                }

                // Snapshot captures the finished canvas, and the PNG bytes are written in one call
                // that overwrites any existing file.
                using (var image = surface.Snapshot())
                using (var data = image.Encode(SKEncodedImageFormat.Png, 100))
                {
                    File.WriteAllBytes(legendFilePath, data.ToArray());
                }
            }
        }
    }
}

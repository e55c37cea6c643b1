/*
 * Shared SkiaSharp helpers for the yield charts. Zone colours are cycled from a standard palette.
 * Factory methods return a new SKPaint on every call. Canvas extensions draw a title block,
 * rotated text and word-wrapped text.
 */
using System.Text;
using CropRecordsPCL.SwatMaps;
using SkiaSharp;
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.Extensions
{
    public static class SkiaSharpExtensions
    {
        /// <summary>
        /// The palette is loaded once, when the class is first used, and all callers share it.
        /// </summary>
        static readonly SKColor[] s_standardZoneColors = SwatMapColors.Standard10ZoneSkColors();
        public static SKColor GetZoneColor(int index)
        {
            // The index wraps with modulo, so an index equal to the palette length maps back to 0.
            // A negative index gives a negative remainder in C# and falls outside the array.
            return s_standardZoneColors[index % s_standardZoneColors.Length];
        }
        public static SKPaint GraphPaint()
        {
            return GraphPaint(SKColors.DimGray, 2.5f);
        }
        public static SKPaint GraphPaint(SKColor textColor, float strokeWidth = 2.5f)
        {
            // Each call builds a fresh paint, so a caller can change it without affecting anyone
            // else.
            return new SKPaint
            {
                IsAntialias = true,
                Style = SKPaintStyle.StrokeAndFill,
                Color = textColor,
                StrokeWidth = strokeWidth
            };
        }
        public static SKPaint TextPaintBold()
        {
            // Defaults to 32 px black, centred, extra-bold text.
            return TextPaintBold(32, SKColors.Black);
        }
        public static SKPaint TextPaintBold(int textSize, SKColor textColor)
        {
            return new SKPaint
            {
                IsAntialias = true,
                TextAlign = SKTextAlign.Center,
                TextSize = textSize,
                Color = textColor,
                Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.ExtraBold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright)
            };
        }
        public static SKPaint TextPaint()
        {
            // Defaults to 16 px black text, centred, even though the overload it calls defaults to
            // left alignment.
            return TextPaint(16, SKColors.Black, SKTextAlign.Center);
        }
        public static SKPaint TextPaint(int size, SKColor? color = null, SKTextAlign textAlign = SKTextAlign.Left)
        {
            // A null color falls back to black.
            return new SKPaint
            {
                IsAntialias = true,
                TextAlign = textAlign,
                TextSize = size,
                Color = color ?? SKColors.Black,
                Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright)
            };
        }
        public static SKPaint SetPaintColor(this SKPaint paint, SKColor color)
        {
            // Color is written only when it differs, and the same paint is returned so that calls
            // can be chained.
            if (color != paint.Color)
            {
                paint.Color = color;
            }
            return paint;
        }
        public static void DrawTitleSection(this SKCanvas canvas, SKRect headerRect, string title, string? subtitle = null)
        {
            // A null or empty title draws nothing, and the subtitle is skipped along with it.
            if (string.IsNullOrEmpty(title)) return;

            var titlePaint = TextPaintBold();
            var subTitlePaint = TextPaint();
            subTitlePaint.Color = SKColors.DimGray;

            // With a subtitle, the title baseline moves up by the subtitle's 16 px, and the
            // subtitle sits 1.5 × 16 = 24 px below the title baseline. An empty but non-null
            // subtitle still moves the title up.
            var titleStartY = subtitle != null ? (headerRect.MidY - subTitlePaint.TextSize) : headerRect.MidY;

            canvas.DrawText(title, headerRect.MidX, titleStartY, titlePaint);
            if (!string.IsNullOrEmpty(subtitle))
            {
                canvas.DrawText(subtitle, headerRect.MidX, titleStartY + (subTitlePaint.TextSize * 1.5f), subTitlePaint);
            }
        }
        public static void DrawRotatedText(this SKCanvas canvas, float dx, float dy, string text, float rotation, SKPaint paint)
        {
            // Save and Restore bracket the translate and rotate, so the canvas matrix is unchanged
            // afterwards. The point (dx, dy) becomes the text origin, and the text is rotated
            // about it by the given number of degrees.
            canvas.Save();
            canvas.Translate(dx, dy);
            canvas.RotateDegrees(rotation);
            canvas.DrawText(text, 0, 0, paint);
            canvas.Restore();
        }
        public static void DrawWrappedText(this SKCanvas canvas, float maxWidth, float x, float y, string field, SKPaint textPaint)
        {
            if (textPaint.MeasureText(field) <= maxWidth)
            {
                canvas.DrawText(field, x, y, textPaint);
            }
            else
            {
                // Wrap the field on spaces
                var sb = new StringBuilder();
                // spaceIdx holds the buffer length just after the last space, with 0 meaning no
                // space yet. A break at a space therefore keeps that space at the end of the drawn
                // line.
                var spaceIdx = 0;
                for (var n = 0; n < field.Length; ++n)
                {
                    var c = field[n];
                    sb.Append(c);
                    if (c == ' ') spaceIdx = sb.Length;
                    if (textPaint.MeasureText(sb.ToString()) > maxWidth)
                    {
                        string line;
                        // If there is no space to break at, the character that caused the overflow
                        // is removed and starts the next line, so a long word splits mid-word.
                        if (spaceIdx == 0)
                        {
                            line = sb.ToString(0, sb.Length - 1);
                            sb.Clear();
                            sb.Append(c);
                        }
                        else
                        {
                            // The text after the space stays in the buffer and becomes the start
                            // of the next line.
                            line = sb.ToString(0, spaceIdx);
                            sb.Remove(0, spaceIdx);
                            spaceIdx = 0;
                        }
                        canvas.DrawText(line, x, y, textPaint);
                        // Each drawn line moves y down by FontSpacing, so the caller's y is the
                        // first baseline.
                        y += textPaint.FontSpacing;
                    }
                }
                // This draws whatever remains after the last break as the final line.
                if (sb.Length > 0)
                    canvas.DrawText(sb.ToString(), x, y, textPaint);
            }
        }
    }
}

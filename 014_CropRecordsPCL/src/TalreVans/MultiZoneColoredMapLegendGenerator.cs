/*
 * Renders a vertical legend of up to ten color boxes under a heading and saves it as a PNG at the
 * given path. Each box is filled, outlined in black and labelled with a centred text value. The
 * hex-string overload converts its colors and hands them to the SKColor overload. That overload
 * checks the counts, clears a fixed white canvas, draws the heading and then the boxes, and writes
 * the bitmap last. The canvas is always sized for ten rows, so fewer entries leave white space
 * below the last box.
 */
using CropRecordsPCL.Helper;
using SkiaSharp;
using System.Collections.Generic;
namespace CropRecordsPCL.TalreVans
{
    public class MultiZoneColoredMapLegendGenerator
    {
        private const int boxHeight = 40;
        private const int boxWidth = 50;
        private const int leftAndRightPaddingWidth = 10;
        private const int titleBarHeight = 27;


        public bool GenerateMultiZoneLegend(List<string> values, string[] hexColors, string heading, string filePath)
        {
            var colors = SkiaSharpColors_Helper.HexColorsToSKColors(hexColors);
            return GenerateMultiZoneLegend(values, colors, heading, filePath);
        }



        /// <summary>
        /// Returns false without creating any image when there are more than ten values or colors,
        /// or when the two counts differ; otherwise it returns true after saving. Because the
        /// counts must match, the box loop can index values and colors by the same position.
        /// </summary>
        public bool GenerateMultiZoneLegend(List<string> values, SKColor[] zoneColors, string heading, string filePath)
        {
            if (values.Count > 10)
            {
                return false;
            }

            if (zoneColors.Length > 10)
            {
                return false;
            }

            if (values.Count != zoneColors.Length)
            {
                return false;
            }

            // Fixed 70 x 427 canvas: a 50-pixel box with 10 pixels on each side, and ten 40-pixel
            // rows below a 27-pixel title bar.
            var imageInfo = new SKImageInfo(50+leftAndRightPaddingWidth+10, 40 * 10 + 27);
            var surface = new SKBitmap(imageInfo);
            using (var canvas = new SKCanvas(surface))
            {
                canvas.Clear(SKColors.White);

                DrawZoneLabel(canvas, heading);
                DrawZoneBoxes(canvas, values, zoneColors);
            }

            Bitmap_Helper.SaveSKBitmapAsPNG(surface, filePath);

            return true;
           
        }

        private void DrawZoneLabel(SKCanvas canvas, string heading)
        {
            using (var paint = getZoneLabelSKPaint())
            {
                // Define the text position
                float x = leftAndRightPaddingWidth + boxWidth / 2; // Horizontally center the text over the boxes
                // With centred alignment, x = 10 + 50 / 2 = 35 is the middle of the box column,
                // and baseline 20 keeps the heading inside the 27-pixel title bar.
                float y = titleBarHeight - 7; // Position the text above the boxes

                // Draw the text
                canvas.DrawText(heading, x, y, paint);
            }
        }



        private void DrawZoneBoxes(SKCanvas canvas, List<string> zoneValues, SKColor[] zoneColors)
        {
            for (int i = 0; i < zoneColors.Length; i++)
            {
                // Row i starts below the title bar: i = 0 spans y 27 to 67, and i = 9 spans 387 to
                // 427, the bottom edge of the canvas.
                int y = boxHeight * i + titleBarHeight;

                var rect = new SKRect(leftAndRightPaddingWidth, y, boxWidth + leftAndRightPaddingWidth, y + boxHeight);
                using (var paint = new SKPaint())
                {
                    paint.IsAntialias = true;
                    paint.Color = zoneColors[i];
                    paint.IsStroke = false;
                    canvas.DrawRect(rect, paint);
                }
                // The outline is drawn after the fill so the 1-pixel black border stays visible on
                // top of the zone color.
                using (var paint = new SKPaint())
                {
                    paint.IsAntialias = true;
                    paint.Color = SKColors.Black;
                    paint.IsStroke = true;
                    paint.StrokeWidth = 1;
                    canvas.DrawRect(rect, paint);
                }


                using (var paint = getZoneBoxLabelSKPaint())
                {
                    float x = leftAndRightPaddingWidth + boxWidth / 2;
                    // Baseline 40 * (i + 1) + 15 lands inside the box: for i = 0 it is 55, within
                    // 27 to 67, centred at x 35.
                    float y2 = boxHeight * (i + 1) + 20 - 5;
                    canvas.DrawText(zoneValues[i], x, y2, paint);
                }

            }
        }

        private SKPaint getZoneBoxLabelSKPaint()
        {
            return new SKPaint
            {
                TextSize = 24,
                IsAntialias = true,
                Color = SKColors.Black,
                IsStroke = false,
                TextAlign = SKTextAlign.Center,
                Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright)
            };
        }

        private SKPaint getZoneLabelSKPaint()
        {
            return new SKPaint
            {
                TextSize = 20,
              
                
                Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright),
                IsAntialias = true,
                Color = SKColors.Black,
                IsStroke = false,

                TextAlign = SKTextAlign.Center,
               
            };
        }



    }
}

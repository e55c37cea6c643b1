/*
 * Renders a ten-row zone legend as a PNG on a white bitmap 170 px wide. It draws a "%" heading,
 * then for each zone a filled color box with a black outline on the left and the zone's text label
 * centered to the right. All drawing happens inside the canvas's using block, so the canvas is
 * released before Bitmap_Helper saves the bitmap at quality 100. GenerateLegend returns true
 * whenever the save completes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Helper;
using SkiaSharp;
using static System.Net.Mime.MediaTypeNames;

namespace CropRecordsPCL.SwatMaps
{
    public class MapLegendWithLabelsGenerator
    {
        private const int _boxHeight = 40;
        private const int _boxWidth = 50;
        private const int _rightColumnWidth = 120;
        private const int _titleBarHeight = 27;

        public bool GenerateLegend(List<SKColor> zoneColors, List<string> labels, string filePath)
        {
            // The height fits ten 40 px rows under the 27 px title bar: 40 * 10 + 27 = 427 px.
            SKBitmap bitmap = new SKBitmap(new SKImageInfo(170, _boxHeight * 10 + _titleBarHeight));
            using (var canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(SKColors.White);
                DrawZoneBoxes(canvas, zoneColors, labels);
                DrawAreaLabel(canvas, "%");
            }

            Bitmap_Helper.SaveSKBitmapAsPNG(bitmap, filePath, 100);
            return true;
        }

        private void DrawZoneLabel(SKCanvas canvas)
        {
            using (var paint = getZoneLabelSKPaint())
            {
                float X = 25;
                float Y = 20;
                canvas.DrawText("Zone", X, Y, paint);
            }
        }

        private void DrawZoneBoxes(SKCanvas canvas, List<SKColor> zoneColors, List<string> labels)
        {
            // When the two lists differ in length, no rows are drawn; the heading is still drawn,
            // the file is still saved and true is still returned.
            if(zoneColors.Count != labels.Count) { return; }
            for (int i = 0; i < zoneColors.Count; i++)
            {
                // Rows stack downward below the title bar; for i = 2 the box spans y 107 to 147
                // and x 0 to 50.
                int top = _boxHeight * i + _titleBarHeight;
                SKRect box = new SKRect(0, top, _boxWidth, top + _boxHeight);
                using (var paint = new SKPaint())
                {
                    paint.IsAntialias = true;
                    paint.Color = zoneColors[i];
                    paint.IsStroke = false;
                    canvas.DrawRect(box, paint);
                }
                // The outline is drawn after the fill, so the 1 px black border sits on top of the
                // colored edge.
                using (var paint = new SKPaint())
                {
                    paint.IsAntialias = true;
                    paint.Color = SKColors.Black;
                    paint.IsStroke = true;
                    paint.StrokeWidth = 1;
                    canvas.DrawRect(box, paint);
                }

                //Label
                using (var paint = getZoneBoxLabelSKPaint())
                {
                    float X = 110;
                    // The baseline is 40 * (i + 1) + 15, which is 28 px below the box top; for i =
                    // 2 it is 135, inside the 107 to 147 row.
                    float Y = (_boxHeight * (i + 1)) + 20 - 5;
                    canvas.DrawText(labels[i], X, Y, paint);
                }
            }
        }
        private SKPaint getZoneBoxLabelSKPaint()
        {
            return new SKPaint
            {
                TextSize = 24f,
                IsAntialias = true,
                Color = SKColors.Black,
                IsStroke = false,
                TextAlign = SKTextAlign.Center,
                Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyle.Bold),
            };
        }

        private SKPaint getZoneLabelSKPaint()
        {
            return new SKPaint
            {
                TextSize = 20f,
                Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyle.Bold),
                IsAntialias = true,
                Color = SKColors.Black,
                IsStroke = false,
                TextAlign = SKTextAlign.Center,
            };
        }

        private void DrawAreaLabel(SKCanvas canvas, string areaUnit)
        {
            using (var paint = getZoneLabelSKPaint())
            {
                float X = 110;
                float Y = 20;
                canvas.DrawText(areaUnit, X, Y, paint);
            }
        }
    }
}

/*
 * Draws the same vertical zone legend as the plain generator, with an optional second column
 * holding each zone's area and a unit heading above it, and writes the result as a PNG. The unit
 * heading is resolved first through AcresConverter. The value and color counts are then checked,
 * and drawing runs in order: heading, boxes with values and areas, then the unit heading. Passing
 * null for the area list draws only the boxes and their values, leaving the right column blank.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using CropRecordsPCL.Helper;
using SkiaSharp;
using System.Collections.Generic;

namespace CropRecordsPCL.TalreVans
{
    public class MultiZoneColoredMapLegendWithAcresGenerator
    {

        private const int boxHeight = 40;
        private const int boxWidth = 50;
        private const int leftAndRightPaddingWidth = 10;
        private const int titleBarHeight = 27;
        private const int rightColumnWidth = 80;

        /// <summary>
        /// Returns false, with no file written, when values or colors exceed ten entries or their
        /// counts differ. A non-null area list must hold at least as many entries as there are
        /// colors, since each box reads the area at its own index.
        /// </summary>
        public bool GenerateMultiZoneLegend(List<string> values, List<double> zoneAcres, SKColor[] zoneColors, string heading, string filePath, string areaUnit)
        {
			string areaUnitHeading = AcresConverter.AcresUnitHeading(areaUnit);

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

            // Fixed 150 x 427 canvas: the 70-pixel box column plus an 80-pixel area column, with
            // height for ten rows under the title bar.
            var imageInfo = new SKImageInfo(50 + leftAndRightPaddingWidth + 10 + rightColumnWidth, 40 * 10 + 27);
            var surface = new SKBitmap(imageInfo);
            using (var canvas = new SKCanvas(surface))
            {
                canvas.Clear(SKColors.White);

                DrawZoneLabel(canvas, heading);
                DrawZoneBoxes(canvas, values, zoneColors, zoneAcres);
                if (zoneAcres != null)
                {
                    DrawAreaLabel(canvas, areaUnitHeading);
                }
            }

            Bitmap_Helper.SaveSKBitmapAsPNG(surface, filePath);

            return true;
        }

        private void DrawZoneLabel(SKCanvas canvas, string heading)
        {
            using (var paint = getZoneLabelSKPaint())
            {
                // x 35 is the centre of the box column, which spans 10 to 60.
                float x = 35;
                float y = 20;

                // Draw the text
                canvas.DrawText(heading, x, y, paint);
            }
        }



        private void DrawZoneBoxes(SKCanvas canvas, List<string> zoneValues, SKColor[] zoneColors, List<double> zoneAcres)
        {
            for (int i = 0; i < zoneColors.Length; i++)
            {
                int y = boxHeight * i + titleBarHeight;

                var rect = new SKRect(leftAndRightPaddingWidth, y, boxWidth + leftAndRightPaddingWidth, y + boxHeight);
                using (var paint = new SKPaint())
                {
                    paint.IsAntialias = true;
                    paint.Color = zoneColors[i];
                    paint.IsStroke = false;
                    canvas.DrawRect(rect, paint);
                }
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
                    float x1 = 35;
                    float x2 = 100;
                    // Values are centred on the box at x 35 and areas on the right column at x
                    // 100, both on baseline 40 * (i + 1) + 15, for example 95 for the second row.
                    float y2 = boxHeight * (i + 1) + 20 - 5;
                    canvas.DrawText(zoneValues[i], x1, y2, paint);

                    if (zoneAcres!=null)
                    {
                        // One decimal place, so 12.34 prints as 12.3 and 5 as 5.0.
                        string formattedAcres = zoneAcres[i].ToString("0.0");
                        canvas.DrawText(formattedAcres, x2, y2, paint);
                    }
                }

            }
        }

        /// <summary>
        /// Returns a 22-pixel semi-bold centred paint, shared by the value and area text of every
        /// row.
        /// </summary>
        private SKPaint getZoneBoxLabelSKPaint()
        {
            return new SKPaint
            {
                TextSize = 24 - 2,
                IsAntialias = true,
                Color = SKColors.Black,
                IsStroke = false,
                TextAlign = SKTextAlign.Center,
                Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.SemiBold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright)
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


        private void DrawAreaLabel(SKCanvas canvas, string areaUnit)
        {
            using (var paint = getZoneLabelSKPaint())
            {
                // The unit heading sits on the same baseline as the zone heading, centred over the
                // area column at x 100.
                float x = 100;
                float y = 20;
                canvas.DrawText(areaUnit,x, y, paint);
            }
        }
    }
}

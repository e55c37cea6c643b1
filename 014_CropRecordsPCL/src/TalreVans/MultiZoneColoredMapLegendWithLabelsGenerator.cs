/*
 * Draws a legend of up to ten zone boxes, each with a value and a free-text label, and saves it as
 * a PNG. The layout is either vertical, with a right-hand label column, or a single horizontal
 * row. The public method checks the counts and stores the requested column width in a field. It
 * then draws the heading, the boxes with their text, and the label-column heading, in that order.
 * The drawing methods read the stored width, so it has to be assigned before they run, and every
 * call replaces it.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using CropRecordsPCL.Helper;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.TalreVans
{
    public class MultiZoneColoredMapLegendWithLabelsGenerator
    {
        private const int boxHeight = 40;
        private const int boxWidth = 50;
        private const int leftAndRightPaddingWidth = 5;
        private const int titleBarHeight = 27;

        /// <summary>
        /// Read by DrawZoneBoxes and DrawAreaLabel to place the label column.
        /// </summary>
        private int _rightColumnWidth = 100;

        /// <summary>
        /// Returns false when values or colors exceed ten entries or differ in count. Labels are
        /// not checked: the loop runs over the values, so the label list needs at least that many
        /// entries.
        /// </summary>
        public bool GenerateMultiZoneLegend(List<string> values, List<string> zoneLabels, SKColor[] zoneColors, string heading, string filePath, string labelHeading, int rightColumnWidth  = 100, bool isHorizontal = false)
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


            _rightColumnWidth = rightColumnWidth;

            // Vertical: 60 + width, for example 160 for the default 100, by 427 for ten rows.
            // Horizontal: 55 pixels per label by 27 + 40 + 40 = 107, which fits the title bar, the
            // box row and one text line beneath it.
            var imageInfo = !isHorizontal ? 
                new SKImageInfo(60 + _rightColumnWidth, 40 * 10 + 27) :
                new SKImageInfo(55*zoneLabels.Count, titleBarHeight+boxHeight + 40);
            var surface = new SKBitmap(imageInfo);
            using (var canvas = new SKCanvas(surface))
            {
                canvas.Clear(SKColors.White);

                DrawZoneLabel(canvas, heading);
                DrawZoneBoxes(canvas, values, zoneColors, zoneLabels, isHorizontal);
                DrawAreaLabel(canvas, labelHeading);
                
            }

            Bitmap_Helper.SaveSKBitmapAsPNG(surface, filePath);

            return true;
        }

        private void DrawZoneLabel(SKCanvas canvas, string heading)
        {
            using (var paint = getZoneLabelSKPaint())
            {
                // x 30 is the centre of the vertical box column, which spans 5 to 55.
                float x = 5+25;
                float y = 20;

                // Draw the text
                canvas.DrawText(heading, x, y, paint);
            }
        }

        private void DrawZoneBoxes(SKCanvas canvas, List<string> zoneValues, SKColor[] zoneColors, List<string> zoneLabels, bool isHorizontal = false)
        {
            for (int i = 0; i < zoneValues.Count; i++)
            {
                int y = !isHorizontal ? boxHeight * i + titleBarHeight : titleBarHeight;

                // Horizontal boxes are 55 pixels wide and touch each other: box i spans 55i to
                // 55(i + 1). Vertical boxes span x 5 to 55 and stack 40 pixels apart from y 27.
                var rect = isHorizontal ?
                    new SKRect(5 * i + boxWidth * i, y, boxWidth*(i+1) + 5*(i +1), y + boxHeight) : 
                    new SKRect(5, y,  55, y + boxHeight);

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


                using (var paint = getZoneBoxLabelSKPaint(isHorizontal? 12: 24))
                {
                    // Horizontal: x1 = 55 * i + 27 sits at the centre of box i; for example, for
                    // i = 2 the value is 137 while the box spans 110 to 165.
                    float x1 = isHorizontal ? 55 * i + 25 + 2 : 30;
                                   
                    float x2;

                    if (isHorizontal)
                    {
                        x2 = 55 * i+25+2;
                    }
                    else
                    {
                        // Integer division centres the labels in the label column: 55 + 100 / 2 =
                        // 105 for the default width.
                        x2 = 55 + _rightColumnWidth / 2;
                    }
                    
                    // Horizontal: the value is drawn inside its box and the label on baseline 95,
                    // below the boxes, which end at y = 67.
                    float y2 =  isHorizontal ? 95 : boxHeight * (i + 1) + 20 - 5;
                    // Horizontal values sit on baseline 27 + 28 = 55 inside the box; vertical
                    // values share the label's baseline, 40 * (i + 1) + 15.
                    float y1 = isHorizontal ? y + 28 : y2;

                    canvas.DrawText(zoneValues[i], x1, y1, paint);


                    canvas.DrawText(zoneLabels[i], x2, y2, paint);
                }

            }
        }

        private SKPaint getZoneBoxLabelSKPaint(int fontSize = 24)
        {
            return new SKPaint
            {
                TextSize = fontSize,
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


        private void DrawAreaLabel(SKCanvas canvas, string areaUnit)
        {
            using (var paint = getZoneLabelSKPaint())
            {
                // The label-column heading is placed at 55 + width / 2 in both layouts, so with
                // the default width it sits at x 105 on baseline 20, over the vertical label
                // column.
                float x = 55 + _rightColumnWidth / 2f;
                float y = 20;
                canvas.DrawText(areaUnit, x, y, paint);
            }
        }

    }
}

/*
 * Draws a "Yield by Zone" bar chart for exactly ten zone values into a 420 x 290 PNG. The title is
 * centered at the top. Each zone gets a 40 px column with light grey side and bottom lines, an 8
 * px bar in that zone's standard color, the rounded value written vertically above the bar, and
 * the zone number underneath. Bar heights are proportional to the largest value, and the largest
 * bar reaches 25 px below the top of the bar area.
 */
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Linq;
using SkiaSharp;
using CropRecordsPCL.Helper;
using NetTopologySuite.Index.HPRtree;


namespace CropRecordsPCL.SwatMaps
{
    public class YieldByZoneChartGenerator
    {
        private const int _chartPadding = 10; // this is applied evenly around the box graph
        private const int _chartBarSectionHeight = 200;
        private const int _chartBarSectionWidth = 40; // what is width of each bar section
        private const int _chartBarWidth = 8;
        private const int _spaceLeftAboveBarForLabel = 25; // any larger bar heights will need to be scaled.

        private const int _titleSectionHeight = 40;
        private const int _labelSectionHeight = 30;
        private const int _boxHeight = 40;
        private const int _boxWidth = 50;
        private const int _titleBarHeight = 27;

        public bool DrawYieldByZoneChart(List<double> values, string filePath)
        {
            // _chartPadding is 10, so this requires exactly ten values; any other count returns
            // false and writes no file.
            if (values.Count != _chartPadding) { return false; }

            var zoneColors = SwatMapColors.Standard10ZoneSkColors();

            // Ten 40 px columns plus 10 px of padding on each side give 400 + 20 = 420; the height
            // is 40 + 200 + 30 + 2 * 10 = 290.
            int width = 420; // bar section + padding * 2
            int height = 290; // title + bar section + label + padding * 2
            var bitmap = new SKBitmap(new SKImageInfo(width, height));

            using (var canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(SKColors.White);
                DrawTitleLabel(canvas, width);
                DrawZoneBoxes(canvas, values, zoneColors);
            }

            Bitmap_Helper.SaveSKBitmapAsPNG(bitmap, filePath, 100);
            return true;
        }

        private void DrawTitleLabel(SKCanvas canvas, int totalWidth)
        {
            using (var paint = getZoneTitleSKPaint())
            {
                float centerX = totalWidth / 2f;
                float y = 30f;
                canvas.DrawText("Yield by Zone", centerX, y, paint);
            }
        }

        private void DrawZoneBoxes(SKCanvas canvas, List<double> zoneValues, SKColor[] zoneColors)
        {
            // The count check guarantees a non-empty list, so Max cannot throw here.
            var maxZoneValue = zoneValues.Max();
            
            for (int i = 0; i < _chartPadding; i++) 
            {
                // Here top and bottom hold x coordinates. Column i spans x 10 + 40i to 50 + 40i,
                // so column 9 ends at 410 and leaves a 10 px margin.
                int top = _chartPadding + _chartBarSectionWidth * i;
                int bottom = top + _chartBarSectionWidth;
                int topOfSection = _titleSectionHeight + _chartPadding;
                int bottomOfSection = topOfSection + _chartBarSectionHeight;
                int bottomOfLabel = topOfSection + _spaceLeftAboveBarForLabel;
                // The bar spans 16 to 24 px into the column, an 8 px bar centered on x = top + 20.
                int left = top + (bottom - top) / 2 - _chartBarWidth / 2;
                int right = top + (bottom - top) / 2 + _chartBarWidth / 2;
                float portionHigh = System.Convert.ToSingle(zoneValues[i] / maxZoneValue);
                // The bar top moves from 250 toward 75 in proportion to the value; with a maximum
                // of 200, a value of 100 gives 250 - 175 * 0.5 = 162.5.
                float top2 = bottomOfSection - (bottomOfSection - bottomOfLabel) * portionHigh;
                float centerX = top + (bottom - top) / 2;
                // Label
                float valueLabelY = top2 - _spaceLeftAboveBarForLabel;

                // Bar
                float valueChartY = top2;
                SKRect box = new SKRect(left, top2, right, bottomOfSection);



                using (var paint = new SKPaint())
                {
                    paint.IsAntialias = true;
                    paint.Color = zoneColors[i];
                    paint.IsStroke = false;
                    canvas.DrawRect(box, paint);
                }
                // Only the left, bottom and right edges are drawn, leaving the top open;
                // neighboring columns share an edge, so that line is drawn twice.
                var zoneRect = new SKRect(top, topOfSection, bottom, bottomOfSection);
                using (var paint = new SKPaint())
                {
                    paint.IsAntialias = true;
                    paint.Color = SKColors.LightGray;
                    paint.IsStroke = true;
                    paint.StrokeWidth = 1;
                    canvas.DrawLine(zoneRect.TopLeft(), zoneRect.BottomLeft(), paint);
                    canvas.DrawLine(zoneRect.BottomLeft(), zoneRect.BottomRight(), paint);
                    canvas.DrawLine(zoneRect.BottomRight(), zoneRect.TopRight(), paint);
                }

                var path = new SKPath();
                // The path runs upward from 1 px below the bar top to 25 px above it, so the value
                // text lies along a vertical line in the gap above the bar.
                path.MoveTo(new SKPoint(centerX, valueChartY + 1));
                path.LineTo(new SKPoint(centerX, valueLabelY));
                using (var paint = getBarLabelSKPaint())
                {
                    // The value is formatted with no decimals, so 162.6 shows as 163.
                    canvas.DrawTextOnPath(zoneValues[i].ToString("0"), path, 2, 6, paint); //path, x, y
                }

                // Draw Label
                float textX = top + (bottom - top) / 2;
                // Zone numbers 1 to 10 sit on a baseline 23 px below the bar area, at y 273 inside
                // the 30 px label strip.
                float textY = bottomOfSection + 23;

                using (var paint = getZoneBoxLabelSKPaint())
                {
                    canvas.DrawText((i + 1).ToString(), textX, textY, paint);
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

        private SKPaint getBarLabelSKPaint()
        {
            return new SKPaint
            {
                TextSize = 20f,
                Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyle.Normal),
                IsAntialias = true,
                Color = SKColors.Black,
                IsStroke = false,
                TextAlign = SKTextAlign.Center,
            };
        }

        private SKPaint getZoneTitleSKPaint()
        {
            return new SKPaint
            {
                TextSize = 30f,
                Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyle.Bold),
                IsAntialias = true,
                Color = SKColors.Black,
                IsStroke = false,
                TextAlign = SKTextAlign.Center,
            };
        }
    }
}

/*
 * Builds per-zone area figures from either a field variable-rate default or a zone grid, draws
 * them beside the ten standard zone boxes on a fixed canvas, and saves a PNG. Both entry points
 * only gather the ten areas and hand them to GenerateLegend. GenerateLegend resolves the unit
 * heading, draws the heading, the numbered boxes with their areas and the unit heading, and writes
 * the file.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using SkiaSharp;
using System.Collections.Generic;
using CropRecordsPCL.SwatMaps;


namespace CropRecordsPCL.TalreVans
{
    /// <summary>
    /// Draws the standard ten-zone legend, numbered 1 to 10, using the TalreVanColors palette
    /// together with each zone's area.
    /// </summary>
    public class TalreVanLegendWithAcresGenerator
    {
        private const int boxHeight = 40;
        private const int boxWidth = 50;
        private const int titleBarHeight = 27;
        private const int rightColumnWidth = 80;


        public bool GenerateLegendFromFieldVRDefault(IFieldVRDefault fieldVrDefault, string areaUnit, string filePath)
        {
            var zoneAcres = FieldVRDefaultToZoneAcres.GetZoneAcres(fieldVrDefault);
            return GenerateLegend(zoneAcres, areaUnit, filePath);
        }

        /// <summary>
        /// Reads AcresByZone at indices 0 to 9 in zone order, so the stats must cover at least ten
        /// zones.
        /// </summary>
        public bool GenerateLegendFromTalreVanGrid(SwatMapGrid talreVanGrid, string areaUnit, string filePath)
        {
            var zoneAcres = new List<double>();
            var talreVanGridAcresStats = SwatMapGridAcresStatsCalculator.CalculateAcresStats(talreVanGrid);
            for (int zone = 1; zone <= 10; zone++)
            {
                zoneAcres.Add(talreVanGridAcresStats.AcresByZone[zone-1].Acres);
            }

            return GenerateLegend(zoneAcres, areaUnit, filePath);
        }

        /// <summary>
        /// Always returns true. There is no count check, so the area list must hold at least ten
        /// entries, one per box.
        /// </summary>
        public bool GenerateLegend(List<double> zoneAcres, string areaUnit, string filePath)
        {
			string areaUnitHeading = AcresConverter.AcresUnitHeading(areaUnit);

			// 130 x 427: 50-pixel boxes flush at x 0 plus an 80-pixel area column, with ten
			// 40-pixel rows below the 27-pixel title bar.
			var imageInfo = new SKImageInfo(130, 40 * 10 + 27);
            var surface = new SKBitmap(imageInfo);
            using (var canvas = new SKCanvas(surface))
            {
                canvas.Clear(SKColors.White);

                DrawZoneLabel(canvas);
                DrawZoneBoxes(canvas, zoneAcres);
                DrawAreaLabel(canvas, areaUnitHeading);
            }

            Bitmap_Helper.SaveSKBitmapAsPNG(surface, filePath);

            return true;
        }

        private void DrawZoneLabel(SKCanvas canvas)
        {
            using (var paint = getZoneLabelSKPaint())
            {
                // x 25 centres the heading over the box column, which spans 0 to 50.
                float x = 25;
                float y = 20;

                // Draw the text
                canvas.DrawText("Zone", x, y, paint);
            }
        }



        private void DrawZoneBoxes(SKCanvas canvas, List<double> zoneAcres)
        {
            // Zone i + 1 always uses palette entry i, so zone 1 gets the first TalreVanColors
            // entry.
            var zoneColors = TalreVanColors.Standard10ZoneSkColors();
            for (int i = 0; i < 10; i++)
            {
                var zone = i + 1;
                int y = boxHeight * i + titleBarHeight;

                var rect = new SKRect(0, y, boxWidth, y + boxHeight);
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
                    float x1 = 25;              
                    float x2 = 90;
                    // Zone numbers are centred on the box at x 25 and areas in the right column at
                    // x 90, both on baseline 40 * (i + 1) + 15.
                    float y2 = boxHeight * (i + 1) + 20 - 5;
                    canvas.DrawText(zone.ToString(), x1, y2, paint);
                  
                        // One decimal place, so an area of 7 prints as 7.0.
                        string formattedAcres = zoneAcres[i].ToString("0.0");
                        canvas.DrawText(formattedAcres, x2, y2, paint);
                    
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


        private void DrawAreaLabel(SKCanvas canvas, string areaUnit)
        {
            using (var paint = getZoneLabelSKPaint())
            {
                // Centred at x 90, the same column as the area figures, on the heading baseline.
                float x = 90;
                float y = 20;
                canvas.DrawText(areaUnit, x, y, paint);
            }
        }
    }
}

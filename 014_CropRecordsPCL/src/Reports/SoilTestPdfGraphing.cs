/*
 * Draws soil test nutrient graphics with SkiaSharp and saves them as PNG files in the temp folder,
 * returning the paths. DrawNutrient first strips parenthesized units out of every NutrientSet's
 * result strings. It then scales each set's zone values against the largest parsable value across
 * all sets and draws one group of colored bars per set over a banded scale, labelled with sample
 * depth and year. DrawZonesLegend draws the matching swatches for the zone titles. Both pick
 * colors through GetZonePaint, so bars and legend agree when given the same titles in the same
 * order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CropRecordsPCL.Models;
using SkiaSharp;

namespace CropRecordsPCL.Reports
{
    public class NutrientSet
    {
        /// <summary>
        /// Holds one value per zone, indexed in step with the zone titles passed to the drawing
        /// methods. DrawNutrient rewrites these strings in place to drop their units.
        /// </summary>
        public List<string> ZoneResults { get; set; } = new List<string>();

        public NutrientSet(string nutrientName, int year, string sampleDepth)
        {
            NutrientName = nutrientName;
            Year = year;
            SampleDepth = sampleDepth;
        }

        public string NutrientName { get; set; }
        public int Year { get; set; }
        public string SampleDepth { get; set; }
    }

    /// <summary>
    /// A class that handles drawing soil test nutrient graphs. Uses SkiaSharp for 
    /// rendering canvas.
    ///
    /// Note that all sizing is based on 110-dpi. If that changes, so should the numbers.
    /// </summary>
    public class SoilTestGraphing
    {
        /// <summary>
        /// Keys are zone titles after GetZonePaint's normalization: lowercase, with spaces, commas,
        /// slashes and parentheses removed. The digit keys form the fallback pool, handed out in
        /// order to titles that have no match.
        /// </summary>
        private static readonly Dictionary<string, SKPaint> ZonePaints = new Dictionary<string, SKPaint>
        {
            { "zone12", CreateZonePaint(SKColors.Red) },
            { "zone12b", CreateZonePaint(SKColors.Red) },
            { "zone12subsoil", CreateZonePaint(SKColors.Red) },

            { "zone34", CreateZonePaint(new SKColor(255, 192, 0)) },
            { "zone34b", CreateZonePaint(new SKColor(255, 192, 0)) },
            { "zone34subsoil", CreateZonePaint(new SKColor(255, 192, 0)) },

            { "zone56", CreateZonePaint(SKColors.Yellow) },
            { "zone56b", CreateZonePaint(SKColors.Yellow) },
            { "zone56subsoil", CreateZonePaint(SKColors.Yellow) },

            { "zone78", CreateZonePaint(new SKColor(146, 208, 80)) },
            { "zone78b", CreateZonePaint(new SKColor(146, 208, 80)) },
            { "zone78subsoil", CreateZonePaint(new SKColor(146, 208, 80)) },

            { "zone910", CreateZonePaint(new SKColor(83, 129, 53)) },
            { "zone910b", CreateZonePaint(new SKColor(83, 129, 53)) },
            { "zone910subsoil", CreateZonePaint(new SKColor(83, 129, 53)) },

            { "composite", CreateZonePaint(SKColors.SlateBlue) },
            { "treated",  CreateZonePaint(SKColors.Fuchsia) },
            { "knoll",  CreateZonePaint(SKColors.Aqua) },
            { "depression",  CreateZonePaint(SKColors.Turquoise) },
            { "midslope",  CreateZonePaint(SKColors.DodgerBlue) },
            { "midslope2",  CreateZonePaint(SKColors.Firebrick) },
            { "midslope3",  CreateZonePaint(SKColors.Aquamarine) },
            { "nhalf",  CreateZonePaint(SKColors.DarkOliveGreen) },
            { "shalf",  CreateZonePaint(SKColors.GreenYellow) },
            { "whalf",  CreateZonePaint(SKColors.IndianRed) },
            { "ehalf",  CreateZonePaint(SKColors.Chartreuse) },
            { "nequarter",  CreateZonePaint(SKColors.Orchid) },
            { "ne14",  CreateZonePaint(SKColors.Orchid) },
            { "nwquarter",  CreateZonePaint(SKColors.DarkSlateGray) },
            { "nw14",  CreateZonePaint(SKColors.DarkSlateGray) },
            { "sequarter",  CreateZonePaint(SKColors.Lavender) },
            { "se14",  CreateZonePaint(SKColors.Lavender) },
            { "swquarter",  CreateZonePaint(SKColors.Honeydew) },
            { "sw14",  CreateZonePaint(SKColors.Honeydew) },

            // These should work for the supply grid zones.
            { "0",  CreateZonePaint(SKColors.CornflowerBlue) },
            { "1",  CreateZonePaint(SKColors.Gold) },
            { "2",  CreateZonePaint(SKColors.BlanchedAlmond) },
            { "3",  CreateZonePaint(SKColors.Brown) },
            { "4",  CreateZonePaint(SKColors.MistyRose) },
            { "5",  CreateZonePaint(SKColors.Gainsboro) },
            { "6",  CreateZonePaint(SKColors.OliveDrab) },
            { "7",  CreateZonePaint(SKColors.LightBlue) },
            { "8",  CreateZonePaint(SKColors.LightPink) },
            { "9",  CreateZonePaint(SKColors.Maroon) }
        };

        /// <summary>
        /// Alternating light and darker grey for the background bands behind the bars.
        /// </summary>
        private static readonly List<SKPaint> ScalePaints = new List<SKPaint>(new[]
        {
            CreateZonePaint(new SKColor(224, 224, 224)),
            CreateZonePaint(new SKColor(192, 192, 192))
        });
        /// <summary>
        /// Total horizontal space for one set's bars, divided among its zones to get each bar's
        /// width.
        /// </summary>
        private const float NutrientWidth = 300;
        /// <summary>
        /// Pixel height of a bar at the maximum value, and also of the banded scale.
        /// </summary>
        private const float BarHeight = 500;
        private const float LegendSize = 50;
        private const float PaddingSize = 30;
        private const float TitleHeight = 48;
        private const float SubTitleHeight = 40;
        private const float LegendTitleHeight = 32;
        private const int ScaleIntervals = 10;
        /// <summary>
        /// Width of the left column reserved for scale labels; the bands start at this x.
        /// </summary>
        private const int NutrientScaleTextWidth = 80;


        /// <summary>
        /// Writes a one-row legend PNG to a new temp file and returns its path, leaving the file
        /// for the caller to handle. The bitmap reserves 250 px per title (200 for text plus the
        /// 50-px swatch) and is 50 px high.
        /// </summary>
        public static string DrawZonesLegend(List<string> zoneTitles)
        {
            var tempPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");

            var bitmap = new SKBitmap(new SKImageInfo(200 * zoneTitles.Count + (int)LegendSize * zoneTitles.Count, (int)LegendSize));

            using (var canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(SKColors.White);

                float x = 0;
                // Shared across the loop so that each unmatched title takes the next fallback
                // color.
                var defaultPaintId = 0;
                for (int i = 0; i < zoneTitles.Count; i++)
                {
                    var zoneTitle = zoneTitles[i];
                    DrawZoneLegend(zoneTitle, GetZonePaint(zoneTitles, i, ref defaultPaintId), ref x, canvas);
                }
            }

            using (var image = SKImage.FromBitmap(bitmap))
            {
                using (var encodedData = image.Encode(SKEncodedImageFormat.Png, 80))
                {
                    using (var outFile = File.OpenWrite(tempPath))
                    {
                        encodedData.SaveTo(outFile);
                    }
                }
            }
            return tempPath;
        }

        /// <summary>
        /// For example, "Zone 1/2" normalizes to "zone12" and gets red. A title with no key takes
        /// the fallback entry named by defaultPaint and bumps the counter. In one pass, the
        /// eleventh unmatched title looks up "10" and throws KeyNotFoundException.
        /// </summary>
        private static SKPaint GetZonePaint(List<string> zoneTitles, int zoneID, ref int defaultPaint)
        {
            var zoneTitle = zoneTitles[zoneID].ToLowerInvariant().Replace(" ", string.Empty).Replace(",", string.Empty).Replace("/", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty);

            if (!ZonePaints.TryGetValue(zoneTitle, out var paint))
            {
                paint = ZonePaints[defaultPaint.ToString()];
                defaultPaint++;
            }

            return paint;
        }

        /// <summary>
        /// Requires at least one NutrientSet, because bar width comes from the first set's zone
        /// count, and a zone title for each result. The 1160×708 bitmap is written to a new temp
        /// PNG, and its path is returned.
        /// </summary>
        public static string DrawNutrient(List<string> zoneTitles, string nutrient, string nutrientDescription, List<NutrientSet> nutrientSets)
        {
            // Remove units from the values and add them to the title. 250 ppm -> 250, adds ppm to title
            var units = SanitizeNutrientValues(nutrientSets);

            // A unit is added to the title only when every unit found is the same; mixed units
            // leave the title without one.
            if (units.Count == 1)
            {
                nutrientDescription += $" ({units[0]})";
            }

            // With four zones each bar is (int)(300 / 4) = 75 px wide; with seven zones it is 42
            // px, leaving 6 px unused.
            var barWidth = (int)(NutrientWidth / nutrientSets[0].ZoneResults.Count);

            var tempPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");

            var width = 580 * 2;
            // See notes below.
            var imageInfo = new SKImageInfo(width, 708);

            float y = 0;
            var bitmap = new SKBitmap(imageInfo);

            using (var canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(SKColors.White);

                DrawNutrientTitle(nutrientDescription, width, canvas, ref y);

                // One shared maximum makes bar heights comparable across all sets.
                var maxNutrientValue = GetMaximumNutrientValue(nutrientSets);
                var maxNutrientText_Raw = maxNutrientValue.ToString();

                var displayFormat = SoilTestHelper.DetermineNutrientDisplayFormat(nutrient.ToLowerInvariant(), CropRecords.SettingsV2.Default.SoilTestReportFormat_Version);
                var maxValueFormatted = SoilTestHelper.FormatNutrientValue(maxNutrientText_Raw, displayFormat);

                DrawScale(y, width, maxValueFormatted, canvas);
                // Needs to move a bit more to the right, now that we show max value. 80 instead of 70.
                var xOffset = 80f;
                foreach (var nutrientSet in nutrientSets)
                {
                    xOffset += PaddingSize;
                    DrawBarChart(zoneTitles, nutrientSet, maxNutrientValue, ref xOffset, y, canvas, barWidth);
                    xOffset += PaddingSize;
                }

                // Standard soil test has a title, scale, 2 bar charts, padding for the year, and padding after the bar charts
                // 30     + 48   + 500 + 2 * (50 + 30 + 50)             + 2 * 30 + 40
                // 708         
                y += 610;
            }

            using (var image = SKImage.FromBitmap(bitmap))
            {
                // Encode() with no arguments produces a PNG at quality 100.
                using (var encodedData = image.Encode())
                {
                    using (var outFile = File.OpenWrite(tempPath))
                    {
                        encodedData.SaveTo(outFile);
                    }
                }
            }
            return tempPath;
        }

        /// <summary>
        /// Strips a trailing parenthesized unit from each result in place and returns the distinct
        /// units in first-seen order. "250 (ppm)" becomes "250 " with "ppm" recorded, and the
        /// leftover space does not stop double.TryParse. Values without "(" are untouched, so a
        /// second call finds nothing to strip.
        /// </summary>
        private static List<string> SanitizeNutrientValues(List<NutrientSet> nutrientSets)
        {
            var units = new List<string>();
            foreach (var nutrientSet in nutrientSets)
            {
                for (var i = 0; i < nutrientSet.ZoneResults.Count; i++)
                {
                    var zoneValue = nutrientSet.ZoneResults[i];
                    var index = zoneValue.LastIndexOf("(");

                    if (index >= 0)
                    {
                        var unit = zoneValue.Substring(index).Replace("(", string.Empty).Replace(")", string.Empty);

                        if (!units.Contains(unit))
                        {
                            units.Add(unit);
                        }

                        nutrientSet.ZoneResults[i] = zoneValue.Remove(index);
                    }
                }
            }

            return units;
        }

        /// <summary>
        /// Starts at 0 and ignores unparsable strings. If nothing parses or every value is
        /// negative, the result is 0, and DrawBarChart then draws nothing. Parsing uses the current
        /// culture.
        /// </summary>
        private static double GetMaximumNutrientValue(List<NutrientSet> nutrientSets)
        {
            double maxValue = 0;
            foreach (var nutrientSet in nutrientSets)
            {
                foreach (var zoneResult in nutrientSet.ZoneResults)
                {
                    double parsedValue;
                    if (double.TryParse(zoneResult, out parsedValue))
                    {
                        if (parsedValue >= maxValue)
                        {
                            maxValue = parsedValue;
                        }
                    }
                }
            }

            return maxValue;
        }

        /// <summary>
        /// The baseline goes at y + 48 so the text's top sits near y. y then advances by 48 + 30 =
        /// 78 for the scale below.
        /// </summary>
        private static void DrawNutrientTitle(string title, float width, SKCanvas canvas, ref float y)
        {
            using (var titlePaint = new SKPaint())
            {
                titlePaint.TextSize = TitleHeight;
                titlePaint.IsAntialias = true;
                titlePaint.Color = SKColors.Black;
                titlePaint.IsStroke = false;
                titlePaint.TextAlign = SKTextAlign.Center;

                canvas.DrawText(title, width / 2, titlePaint.TextSize + y, titlePaint);

                y += titlePaint.TextSize + PaddingSize;
            }
        }

        /// <summary>
        /// The formatted maximum is right-aligned at x = 70 beside the top of the bar area, and "0"
        /// beside the bottom, each shifted down by half the 40-px text size. The background is ten
        /// 50-px bands from x = 80 to the right edge in alternating greys, exactly covering the
        /// 500-px bar height.
        /// </summary>
        private static void DrawScale(float y, float width, string maxValueFormatted, SKCanvas canvas)
        {
            using (var scaleTextPaint = new SKPaint())
            {
                scaleTextPaint.TextSize = SubTitleHeight;
                scaleTextPaint.IsAntialias = true;
                scaleTextPaint.Color = SKColors.Black;
                scaleTextPaint.IsStroke = false;
                scaleTextPaint.TextAlign = SKTextAlign.Right;

                canvas.DrawText(maxValueFormatted, 70, y + (scaleTextPaint.TextSize / 2), scaleTextPaint);
                canvas.DrawText("0", 70, y + BarHeight + (scaleTextPaint.TextSize / 2), scaleTextPaint);

            }
            var interval = 50;
            //Have to use manual hardcoded 500: BarHeight.
            for (int i = 0; i < 500/interval; i++)
            {
                canvas.DrawRect(new SKRect(NutrientScaleTextWidth, y + (i * interval), width, y + ((i + 1) * interval)), ScalePaints[i % 2]);
            }
        }

        /// <summary>
        /// Returns before drawing when the maximum is 0, which also leaves xOffset unchanged. Each
        /// bar's height is value / max × 500, rounded: 125 against a maximum of 250 gives 250 px,
        /// drawn upward from the baseline at y + 500. A value that does not parse still takes a
        /// slot with a zero-height bar and uses up a color.
        /// </summary>
        private static void DrawBarChart(List<string> zoneTitles, NutrientSet nutrientSet, double maxValue, ref float xOffset, float y, SKCanvas canvas, int barWidth)
        {
            if (maxValue == 0)
            {
                return;
            }

            var zoneCounter = 0;
            var originalXLocation = xOffset;
            // This is where we need to change the count when we configure the bars with proper width.
            var defaultPaintWriter = 0;
            foreach (var nutrientValue in nutrientSet.ZoneResults)
            {
                int parsedNutrientValue = 0;
                if (double.TryParse(nutrientValue, out var nutrientValueAsDouble))
                {
                    var pixelsTall = (int)(Math.Round(nutrientValueAsDouble / maxValue * BarHeight));
                    parsedNutrientValue = pixelsTall;
                }

                canvas.DrawRect(new SKRect(xOffset, (y + BarHeight - parsedNutrientValue), xOffset + barWidth, y + BarHeight), GetZonePaint(zoneTitles, zoneCounter, ref defaultPaintWriter));
                xOffset += barWidth;
                zoneCounter++;
            }

            using (var yearTextPaint = new SKPaint())
            {
                yearTextPaint.TextSize = SubTitleHeight;
                yearTextPaint.IsAntialias = true;
                yearTextPaint.Color = SKColors.Black;
                yearTextPaint.IsStroke = false;
                yearTextPaint.TextAlign = SKTextAlign.Center;

                // Midpoint of the group's bars, so the depth (first line) and the year (second
                // line) are centered under them.
                var center = originalXLocation + (xOffset - originalXLocation) / 2;
                canvas.DrawText(nutrientSet.SampleDepth, center, y + BarHeight + yearTextPaint.TextSize, yearTextPaint);
                canvas.DrawText(nutrientSet.Year.ToString(), center, y + BarHeight + (yearTextPaint.TextSize * 2), yearTextPaint);
            }
        }

        /// <summary>
        /// Draws a 50-px swatch at x, then the title 65 px further right with its baseline at 36.
        /// It then moves x past the text plus 60 px, ready for the next entry.
        /// </summary>
        private static void DrawZoneLegend(string title, SKPaint legendPaint, ref float x, SKCanvas canvas)
        {
            var spacing = 65f;

            canvas.DrawRect(new SKRect(x, 0, x + LegendSize, LegendSize), legendPaint);
            x += spacing;

            using (var legendTextPaint = new SKPaint())
            {
                legendTextPaint.TextSize = LegendTitleHeight;
                legendTextPaint.IsAntialias = true;
                legendTextPaint.Color = SKColors.Black;
                legendTextPaint.IsStroke = false;
                legendTextPaint.TextAlign = SKTextAlign.Left;
                

                var legend = title;
                canvas.DrawText(legend, x, legendTextPaint.TextSize + 4, legendTextPaint);
                x += (int)legendTextPaint.MeasureText(legend) + 60f;
            }
        }

        /// <summary>
        /// Antialiasing is off so bars and swatches are filled with hard edges.
        /// </summary>
        private static SKPaint CreateZonePaint(SKColor color)
        {
            return new SKPaint
            {
                IsAntialias = false,
                Color = color,
                StrokeCap = SKStrokeCap.Square,
                Style = SKPaintStyle.Fill
            };
        }
    }

    /// <summary>
    /// Plain holder for one report column's name, description, width, display format, graph style
    /// and line.
    /// </summary>
    public class SoilTestReportColumn
    {
        public string ColumnName { get; set; } = "";
        public string ColumnDescription { get; set; } = "";



        public SoilTestReportColumn(string name, string description, int width, string displayFormat, string graphStyle, int line)
        {
            ColumnName = name;
            ColumnDescription = description;
            ColumnWidth = width;
            Line = line;
            ColumnDisplayFormat = displayFormat;
            ColumnGraphStyle = graphStyle;
        }

        public int ColumnWidth { get; set; }

        public string ColumnDisplayFormat { get; set; }

        public string ColumnGraphStyle { get; set; }

        public int Line { get; set; }
    }
}

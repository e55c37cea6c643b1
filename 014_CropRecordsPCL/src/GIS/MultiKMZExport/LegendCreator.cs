/*
 * Renders KMZ legend bitmaps with SkiaSharp. For gradient legends, a LegendType subclass draws the
 * image; up to three wrapped lines of supplementary text may then be appended below it.
 * DrawCanvasText paints a colour ramp one pixel column at a time and places rounded value labels
 * at fixed x positions. The numbered zone legend draws on an embedded background PNG. Custom
 * legends copy that PNG's left 141 columns into a wider bitmap and add white-bordered colour cells
 * sized to their widest label. Titles use a baseline of 120; cell and zone text use ZoneRow.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using NLog;
using CropRecordsPCL.Helper;
using CropRecordsPCL.GIS.SurferGrid;
using SkiaSharp;
using Newtonsoft.Json.Linq;

namespace CropRecordsPCL.GIS.MultiKMZExport
{
    public static class LegendCreator
    {
        #region LegendRow and ZoneRow
        /// <summary>
        /// This is the baseline y for the value labels under the colour ramp in DrawCanvasText.
        /// </summary>
        public const int legendRow = 90;
        /// <summary>
        /// This is the baseline y for zone numbers and custom cell text, which sits inside the
        /// cells that span y 25 to 57.
        /// </summary>
        public const int ZoneRow = 75;

        #region fonts

        /// <summary>
        /// These values match the literal sizes in the default font builders: 25 for title, 13 for
        /// zone and 21 for legend.
        /// </summary>
        private const int titleFontSize = 25;
        private const int zoneFontSize = 13;
        private const int legendFontSize = 21;
        private const int supplementaryTextSize = 22;

        #endregion
        #endregion

        /// <summary>
        /// This is the left edge of the first cell. It is also the width of the logo area copied
        /// from the background image, so the background must be at least this wide.
        /// </summary>
        private const int colorCellsLocationsX = 141;
        /// <summary>
        /// This is the top y of every colour cell.
        /// </summary>
        private const int colorCellsLocationsY = 25;
        /// <summary>
        /// This is the height of every cell and the smallest allowed cell width.
        /// </summary>
        private const int mincolorCellsSize = 32;
        /// <summary>
        /// This is the gap added after each cell. With the minimum size, the pitch is 32 + 5 = 37
        /// px, the step used for the zone numbers.
        /// </summary>
        private const int colorCellsSpacer = 5;

        /// <summary>
        /// The public entry point for custom legends. It loads the background, builds title and
        /// cell paints from the embedded font, and hands them to the private overload, which sizes
        /// and draws the cells.
        /// </summary>
        public static SKBitmap CreateCustomLegend(string legendTitle, List<(SKColor, string)> colorGroups, SKColor textColor)
        {
            var assembly = Assembly.GetExecutingAssembly();
            const string resourceName = "CropRecordsPCL.Resources.KMZ.Legends.SM_Legend_SWAT_ZoneWhiteBorder.png";
            using Stream stream = assembly.GetManifestResourceStream(resourceName);
            var legend = SKBitmap.Decode(stream);
            using var zoneFont = new SKPaint();
            // If the font resource is missing, GetSKTypeface returns null and that null is
            // assigned as the typeface.
            var typeface = GetSKTypeface("CropRecordsPCL.Resources.Font.hemi head bd it.ttf");
            zoneFont.Color = textColor;
            zoneFont.TextAlign = SKTextAlign.Center;
            zoneFont.StrokeCap = SKStrokeCap.Round;
            zoneFont.TextSize = 13;
            zoneFont.Typeface = typeface;

            using var titleFont = new SKPaint();
            titleFont.IsAntialias = true;
            titleFont.Color = textColor;
            titleFont.TextAlign = SKTextAlign.Center;
            titleFont.StrokeCap = SKStrokeCap.Round;
            titleFont.TextSize = 25;
            titleFont.Typeface = typeface;

            return CreateCustomLegend(legendTitle, colorGroups, legend, titleFont, zoneFont);
        }
        #region create customized\default fonts
        /// <summary>
        /// Rethrows whatever the LegendType subclass raises. The base LegendType returns null here,
        /// so a subclass must override it.
        /// </summary>
        public static SKBitmap CreateLegendUsingSkiaSharp(LegendType lt, RasterFileSet grd, LegendStyle legendStyle)
        {
            try
            {
                var legend = lt.CreateLegendUsingSkiaSharp(grd, legendStyle);

                // Supplementary text is appended only when it is non-empty. The base constructor
                // copies it from the args, so a null there also enters this branch.
                if (lt.MapSupplementaryText != "")
                {
                    using var font = new SKPaint();

                    font.IsAntialias = true;
                    font.Color = SKColors.DarkOrange;
                    font.TextAlign = SKTextAlign.Center;
                    font.StrokeCap = SKStrokeCap.Round;
                    font.TextSize = supplementaryTextSize;
                    font.Typeface = SKTypeface.FromFamilyName("Arial");

                    // Wraps the text to two pixels less than the legend width. Lines beyond the
                    // third are dropped.
                    SplitLine[] lines = SkiaSharp_Helper.SplitLines(lt.MapSupplementaryText, font, legend.Width - 2);
                    int noLinesToAdd = lines.Length < 3 ? lines.Length : 3;

                    // The extra height is a 15 px top margin plus one text size plus 1 px per kept
                    // line. For 2 lines that is 15 + 2 × 23 = 61 px.
                    int additionalHeight = (Convert.ToInt16(15 + Convert.ToSingle(noLinesToAdd) * (font.TextSize + 1)));
                    var legendWithSupplementaryText = new SKBitmap(legend.Width, legend.Height + additionalHeight);

                    using (var canvas = new SKCanvas(legendWithSupplementaryText))
                    {
                        canvas.DrawBitmap(legend, new SKPoint(0, 0));
                        // The first baseline is 15 px below the original legend, and each
                        // following line moves down 23 px.
                        float y = legend.Height + 15;

                        for (int i = 0; i < noLinesToAdd; i++)
                        {
                            var line = lines[i];
                            var xText = Convert.ToSingle(legend.Width) / 2;
                            canvas.DrawText(line.Value, new SKPoint(xText, y), font);
                            y += font.TextSize + 1;
                        }
                    }

                    legend = legendWithSupplementaryText;
                }

                return legend;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// These three builders fill a caller-owned SKPaint in place. They differ only in size: 25
        /// for titles, 21 for legend values and 13 for zones.
        /// </summary>
        public static void CreateDefaultTitleFont(SKColor textColor, SKPaint titleFont)
        {
            //默认 title 字体
            titleFont.IsAntialias = true;
            titleFont.Color = textColor;
            titleFont.TextAlign = SKTextAlign.Center;
            titleFont.StrokeCap = SKStrokeCap.Round;
            titleFont.TextSize = 25;
            titleFont.Typeface = GetHemiHeadFont();
        }

        public static void CreateDefaultLegendFont(SKColor textColor, SKPaint legendFont)
        {
            //默认 图例 字体
            legendFont.IsAntialias = true;
            legendFont.Color = textColor;
            legendFont.TextAlign = SKTextAlign.Center;
            legendFont.StrokeCap = SKStrokeCap.Round;
            legendFont.TextSize = 21;
            legendFont.Typeface = GetHemiHeadFont();
        }

        public static void CreateDefaultZoneFont(SKColor textColor, SKPaint zoneFont)
        {
            //默认 zone 字体
            zoneFont.IsAntialias = true;
            zoneFont.Color = textColor;
            zoneFont.TextAlign = SKTextAlign.Center;
            zoneFont.StrokeCap = SKStrokeCap.Round;
            zoneFont.TextSize = 13;
            zoneFont.Typeface = GetHemiHeadFont();
        }

        #endregion

        #region DrawCanvasText

        /// <summary>
        /// Draws onto bmp in place. The rounding argument is a digit count, such as the one from
        /// CalculateRoundingDigits. The ramp spans xLeft to xRight inclusive, and the label
        /// positions are fixed for a legend about 630 px wide.
        /// </summary>
        public static void DrawCanvasText(LegendType lt, List<SKColor> colorGroups, SKBitmap bmp, SKPaint titleFont,
            int rounding, SKPaint legendFont, int yUpper, int yLower, int xLeft, int xRight)
        {
            using var canvas = new SKCanvas(bmp);

            //标题部分
            if (lt.TitleOfLegend != null)
            {
                // The title is centred at x 315, the same x as the mid-value label.
                canvas.DrawText(lt.TitleOfLegend, 315, 120, titleFont);
            }

            //图例颜色
            int width = xRight - xLeft;
            for (int i = xLeft; i <= xRight; i++)
            {
                // Maps each column to a palette index by floor((i - xLeft) / width × (count - 1)).
                // With xLeft 0, xRight 100 and 11 colours, i = 0 gives 0, i = 50 gives 5 and only
                // i = 100 reaches 10.
                int cIndex = Convert.ToInt32(Math.Floor((Convert.ToDouble(i) - Convert.ToDouble(xLeft)) /
                                                        Convert.ToDouble(width) * (colorGroups.Count - 1)));
                SKPoint skPoint1 = new();
                SKPoint skPoint2 = new();

                skPoint1.X = i;
                skPoint1.Y = yLower;
                skPoint2.X = i;
                skPoint2.Y = yUpper;

                var paint1 = new SKPaint();
                var color2 = new SKColor
                (
                    Convert.ToByte(colorGroups.ElementAt(cIndex).Red),
                    Convert.ToByte(colorGroups.ElementAt(cIndex).Green),
                    Convert.ToByte(colorGroups.ElementAt(cIndex).Blue),
                    Convert.ToByte(colorGroups.ElementAt(cIndex).Alpha)
                );
                paint1.Color = color2;

                canvas.DrawLine(skPoint1, skPoint2, paint1);
            }

            // The minimum, mid and upper labels are always drawn, at x 128, 315 and 500. They use
            // invariant culture, so the decimal mark is a point.
            canvas.DrawText(
                Math.Round(lt.MinValue, rounding, MidpointRounding.ToEven)
                    .ToString(CultureInfo.InvariantCulture), 128, legendRow, legendFont);
            canvas.DrawText(
                Math.Round(lt.MidValue, rounding, MidpointRounding.ToEven).ToString(CultureInfo.InvariantCulture), 315,
                legendRow, legendFont);
            canvas.DrawText(
                Math.Round(lt.UpperValue, rounding, MidpointRounding.ToEven).ToString(CultureInfo.InvariantCulture),
                500, legendRow, legendFont);
            // Five markings add quarter labels at 222 and 409. Eleven markings add the tenths,
            // about 37 px apart, with the mid label serving as the 50% mark. Any other count,
            // including the default 3, keeps only the three base labels.
            if (lt.NumberOfMarkings == 5)
            {
                canvas.DrawText(
                    Math.Round(lt.MinMidValue, rounding, MidpointRounding.ToEven).ToString(CultureInfo.InvariantCulture),
                    222, legendRow, legendFont);
                canvas.DrawText(
                    Math.Round(lt.MidUpperValue, rounding, MidpointRounding.ToEven)
                        .ToString(CultureInfo.InvariantCulture), 409, legendRow, legendFont);
            }
            else if (lt.NumberOfMarkings == 11)
            {
                canvas.DrawText(
                    Math.Round(lt.Value10, rounding, MidpointRounding.ToEven).ToString(CultureInfo.InvariantCulture),
                    166, legendRow, legendFont);
                canvas.DrawText(
                    Math.Round(lt.Value20, rounding, MidpointRounding.ToEven).ToString(CultureInfo.InvariantCulture),
                    204, legendRow, legendFont);
                canvas.DrawText(
                    Math.Round(lt.Value30, rounding, MidpointRounding.ToEven).ToString(CultureInfo.InvariantCulture),
                    241, legendRow, legendFont);
                canvas.DrawText(
                    Math.Round(lt.Value40, rounding, MidpointRounding.ToEven).ToString(CultureInfo.InvariantCulture),
                    279, legendRow, legendFont);
                canvas.DrawText(
                    Math.Round(lt.Value60, rounding, MidpointRounding.ToEven).ToString(CultureInfo.InvariantCulture),
                    353, legendRow, legendFont);
                canvas.DrawText(
                    Math.Round(lt.Value70, rounding, MidpointRounding.ToEven).ToString(CultureInfo.InvariantCulture),
                    391, legendRow, legendFont);
                canvas.DrawText(
                    Math.Round(lt.Value80, rounding, MidpointRounding.ToEven).ToString(CultureInfo.InvariantCulture),
                    428, legendRow, legendFont);
                canvas.DrawText(
                    Math.Round(lt.Value90, rounding, MidpointRounding.ToEven).ToString(CultureInfo.InvariantCulture),
                    466, legendRow, legendFont);
            }
        }

        #endregion

        #region private methods

        private static SKTypeface GetHemiHeadFont()
        {
            return GetSKTypeface("CropRecordsPCL.Resources.Font.hemi head bd it.ttf");
        }

        #endregion

        /// <summary>
        /// Produces the numbered zone legend with its fixed title, using the default fonts.
        /// </summary>
        public static SKBitmap CreateSwatMapLegend(SKColor textColor)
        {
            var assembly = Assembly.GetExecutingAssembly();
            return CreateSwatMapLegend("SWAT Zones", textColor, assembly);
        }

        #region custom legend
        private static SKBitmap CreateSwatMapLegend(string title, SKColor textColor, Assembly assembly)
        {
            SKBitmap legend;

            var resourceName = "CropRecordsPCL.Resources.KMZ.Legends.SM_Legend_SWAT_ZoneWhiteBorder.png";

            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            {
                legend = SKBitmap.Decode(stream);
                using (var zoneFont = new SKPaint())
                {
                    CreateDefaultZoneFont(textColor, zoneFont);

                    using (var titleFont = new SKPaint())
                    {
                        CreateDefaultTitleFont(textColor, titleFont);

                        using (var canvas = new SKCanvas(legend))
                        {
                            canvas.DrawText(title, 315, 120, titleFont);

                            // Numbers 1 to 10 are placed on a 37 px pitch from x 141 plus 16, so
                            // zone 1 lands at 157 and zone 10 at 490.
                            for (int i = 1; i < 11; i++)
                            {
                                canvas.DrawText(i.ToString(), (colorCellsLocationsX + (i - 1) * 37) + 16, ZoneRow,
                                    zoneFont);
                            }
                        }
                    }
                }
            }

            return legend;
        }

        /// <summary>
        /// Returns only the logo area: a bitmap exactly 141 columns wide, cut from the background
        /// image.
        /// </summary>
        public static SKBitmap CreateLogoLegend()
        {
            var assembly = Assembly.GetExecutingAssembly();
            const string resourceName = "CropRecordsPCL.Resources.KMZ.Legends.SM_Legend_SWAT_ZoneWhiteBorder.png";
            using Stream stream = assembly.GetManifestResourceStream(resourceName);
            return CreateCustomLegendBitmap(SKBitmap.Decode(stream), colorCellsLocationsX);
        }

        public static SKTypeface GetSKTypeface(string fullFontName)
        {
            var assembly = Assembly.GetExecutingAssembly();
            var fontData = assembly.GetManifestResourceStream(fullFontName);
            // A missing resource gives null instead of throwing.
            return fontData == null ? null : SKTypeface.FromStream(fontData);
        }

        /// <summary>
        /// Picks decimal places from a fifth of the range. For example, 0..10 gives a step of 2 and
        /// 0 digits; 0..2 gives 0.4 and 1 digit; 0..0.3 gives 0.06 and 2 digits. Equal or reversed
        /// bounds fall through to 2.
        /// </summary>
        public static int CalculateRoundingDigits(double low, double high)
        {
            var interval = (high - low);

            var noGridLines = 5;

            if (interval / noGridLines > 1)
            {
                return 0;
            }
            else if (interval / noGridLines > 0.1)
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }

        #endregion

        #region private methods
        
        /// <summary>
        /// Width is 141 plus (cellWidth + 5) × count. For example, 4 groups with a widest label of
        /// 50 px give cellWidth 50 and a width of 141 + 55 × 4 = 361.
        /// </summary>
        private static SKBitmap CreateCustomLegend(string legendTitle, List<(SKColor, string)> colorGroups, SKBitmap logoSource, SKPaint titleFont, SKPaint cellFont)
        {
            SKBitmap legend;

            int maxCellTextLength = GetMaximumCellTextLength(colorGroups, cellFont);
            // With an empty list, the measured maximum stays int.MinValue, so the width falls back
            // to 32.
            int cellWidth = Math.Max(mincolorCellsSize, maxCellTextLength);
            int cellWidthWithSpacing = cellWidth + colorCellsSpacer;
            int totalCellWidth = cellWidthWithSpacing * colorGroups.Count;
            int legendWidth = colorCellsLocationsX + totalCellWidth;

            legend = CreateCustomLegendBitmap(logoSource, legendWidth);
            DrawCustomLegend(legendTitle, legend, colorGroups, titleFont, cellFont, cellWidth, cellWidthWithSpacing, totalCellWidth);

            return legend;
        }

        /// <summary>
        /// Copies only the first 141 pixels of each row. Columns past that stay blank for the
        /// cells, and the height follows the source image.
        /// </summary>
        private static SKBitmap CreateCustomLegendBitmap(SKBitmap logoSource, int legendWidth)
        {
            var newBitMap = new SKBitmap(legendWidth, logoSource.Height);
            var source = logoSource.Pixels;
            var destination = newBitMap.Pixels;

            for (int row = 0; row < logoSource.Height; row++)
            {
                int sourceIndex = row * logoSource.Width;
                int destinationIndex = row * newBitMap.Width;

                for (int column = 0; column < colorCellsLocationsX; column++)
                {
                    destination[destinationIndex + column] = source[sourceIndex + column];
                }
            }

            // Pixels hands back an array, so the filled array must be assigned back for the copy
            // to reach the bitmap.
            newBitMap.Pixels = destination;
            return newBitMap;
        }

        /// <summary>
        /// The title is centred over the cell block rather than the whole bitmap.
        /// </summary>
        private static void DrawCustomLegend(string legendTitle, SKBitmap legend, List<(SKColor, string)> colorGroups, SKPaint titleFont, SKPaint cellFont, int cellWidth, int cellWidthWithSpacing, int totalCellWidth)
        {
            using var canvas = new SKCanvas(legend);

            //Title
            canvas.DrawText(legendTitle, colorCellsLocationsX + (totalCellWidth / 2), 120, titleFont);

            //Cells
            using var whiteBrush = new SKPaint { Color = SKColors.White };

            for (int i = 0; i < colorGroups.Count; i++)
            {
                // Drawing a full white rectangle and then a colour rectangle inset by 1 px on
                // every side leaves a 1 px white border around each cell.
                canvas.DrawRect(colorCellsLocationsX + (i * cellWidthWithSpacing), colorCellsLocationsY, cellWidth, mincolorCellsSize, whiteBrush);
                using var colorBrush = new SKPaint { Color = colorGroups[i].Item1 };

                canvas.DrawRect(colorCellsLocationsX + (i * cellWidthWithSpacing + 1), colorCellsLocationsY + 1, cellWidth - 2, mincolorCellsSize - 2, colorBrush);
                // A '|' in a group's text splits it into stacked lines. Each line moves down by
                // one text size.
                var texts = colorGroups[i].Item2.Split('|');
                float yOffset = -(texts.Length - 1) / texts.Length * cellFont.TextSize; //off set起始坐标
                foreach (var text in texts)
                {
                    // Positions each line at half the cell pitch minus 5 px, which is cellWidth /
                    // 2 - 2.5 before integer division. The centred text therefore lands about 2 px
                    // left of the cell's middle.
                    canvas.DrawText(text, colorCellsLocationsX + ((i * cellWidthWithSpacing) + (cellWidthWithSpacing / 2) - 5), ZoneRow + yOffset, cellFont);
                    yOffset += cellFont.TextSize;
                }
            }
        }

        /// <summary>
        /// Measures every '|'-separated piece, not the whole string, because each piece is drawn on
        /// its own line. The widest piece sets the shared cell width.
        /// </summary>
        private static int GetMaximumCellTextLength(List<(SKColor, string)> colorGroups, SKPaint cellFont)
        {
            int maxCellTextLength = int.MinValue;
            for (int i = 0; i < colorGroups.Count; i++)
            {
                var texts = colorGroups[i].Item2.Split('|');
                foreach (var text in texts)
                {
                    int textLengthInPixels = (int)(Math.Round(cellFont.MeasureText(text)));
                    //Once this cells string is longer than our cell use this new size for our pixel width.
                    if (textLengthInPixels > maxCellTextLength)
                    {
                        maxCellTextLength = textLengthInPixels;
                    }
                }
            }

            return maxCellTextLength;
        }
        #endregion
    }
}

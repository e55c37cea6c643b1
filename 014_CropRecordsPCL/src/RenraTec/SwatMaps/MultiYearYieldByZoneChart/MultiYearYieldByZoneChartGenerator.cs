/*
 * Renders a fixed-size 520×390 PNG bar chart of ten zone values using SkiaSharp.
 * DrawMultiYearYieldByZoneChart rejects any list that does not have exactly ten entries. It then
 * clears a white canvas, draws the title and hands the values to DrawZoneBoxes, which draws each
 * zone's coloured bar, grey frame, rotated value label and zone number. Bars are scaled against
 * the largest value, so the tallest bar always fills the drawable height. The canvas is disposed
 * before the bitmap is saved through Bitmap_Helper.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using RenraTec.Models;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.SwatMaps;

namespace RenraTec.SwatMaps.MultiYearYieldByZoneChart
{
    /// <summary>
    /// Draws a bar chart with one bar per zone (10 zones), each labelled with its value above the bar
    /// and its zone number below, and saves it as a PNG.
    /// </summary>
    [SRDISingleton]
    public class MultiYearYieldByZoneChartGenerator
    {
        /// <summary>
        /// Serves two roles: the 10 px left margin of the first section, and the required number of
        /// zones, which is used in the count check and the drawing loop. Changing it changes both.
        /// </summary>
        const int chartPadding = 10;
        const int chartBarSectionHeight = 300;
        const int chartBarSectionWidth = 50;
        const int chartBarWidth = 8;
        const int spaceLeftAboveBarForLabel = 50;
        const int titleSectionHeight = 40;
        const int labelSectionHeight = 30; //zone number labels, under the chart
        const int titleBarHeight = 27;
        /// <summary>
        /// Returns false without drawing or saving anything unless values has exactly ten entries;
        /// otherwise it writes the PNG to filePath and returns true.
        /// </summary>
        public bool DrawMultiYearYieldByZoneChart(List<double> values, string filePath)
        {
            if (values.Count!= chartPadding)
            {
                return false;
            }
            else
            {
                // The colour array is indexed by zone number 0 to 9, so it must hold at least ten
                // colours.
                var colors = SwatMapColors.Standard10ZoneSkColors();

                //🔰🔰🔰DIMENSIONS🔰🔰🔰
                int chartTotalWidth = 520;
                int chartTotalHeight = 390;

                var bitmap = new SKBitmap(new SKImageInfo(chartTotalWidth, chartTotalHeight));
                using (var canvas = new SKCanvas(bitmap))
                {
                    canvas.Clear(SKColors.White);

                    DrawTitleLabel(canvas, chartTotalWidth);

                    //🔰🔰🔰colored zones, bar graph
                    DrawZoneBoxes(canvas, values, colors);
                }

                //🔰🔰🔰save🔰🔰🔰
                Bitmap_Helper.SaveSKBitmapAsPNG(bitmap, filePath, 100);
                return true;
            }
        }

        private void DrawTitleLabel(SKCanvas canvas, int totalWidth)
        {

            //Title
            using var paint = getZoneTitleSKPaint();
            // The title paint is centre-aligned, so x is the canvas midpoint (260); y = 30 is the
            // text baseline.
            float titleTotalWidth = ((float)totalWidth / 2);
            float titleTotalHeight = 30;
            canvas.DrawText("Multi Year Yield by Zone (%)", titleTotalWidth, titleTotalHeight, paint);
        }

        private void DrawZoneBoxes(SKCanvas canvas, List<double> zoneValues, SKColor[] zoneColors)
        {

            // Every bar height is a fraction of this maximum, so the largest value reaches the
            // full drawable height.
            var maxValue = zoneValues.Max();

            //for each zone box
            for (var zoneNum = 0; zoneNum < chartPadding; zoneNum++)
            {
                //GENERAL DIMENSIONS
                var barRectLeft = chartPadding + chartBarSectionWidth * zoneNum;
                var barRectRight = barRectLeft + chartBarSectionWidth;
                var barSectionRectTop = 50;
                var barSectionRectBottom = barSectionRectTop + chartBarSectionHeight;

                //SMALLER BAR DIMENSIONS. the bar is centered in its section
                var barRectTop = barSectionRectTop + spaceLeftAboveBarForLabel; //space so that the label AKA number for each bar can be written above the bar

                // Centres the 8 px bar in its 50 px section; for zone 0 that is x 31 to 39.
                var barRectMidLeft = barRectLeft + (barRectRight - barRectLeft) / 2 - chartBarWidth / 2;
                var barRectMidRight = barRectLeft + (barRectRight - barRectLeft) / 2 + chartBarWidth / 2;

                //normalized on the largest value, going up from barSectionRectBottom
                var percentOfSectionToFill = Convert.ToSingle(zoneValues[zoneNum] / maxValue);
                // Grows the bar upward from the section bottom (350) across at most 250 px; with
                // max 120 and value 60 the top lands at 350 − 250 × 0.5 = 225.
                var barRectTopNew = barSectionRectBottom - (barSectionRectBottom - barRectTop) * percentOfSectionToFill;
                var barCenterX = (float)(barRectLeft + (barRectRight - barRectLeft) / 2);

                //DRAW BOX
                var barRect = new SKRect(barRectMidLeft, barRectTopNew, barRectMidRight, barSectionRectBottom);
                using (var paint = new SKPaint())
                {
                    paint.IsAntialias = true;
                    paint.Color = zoneColors[zoneNum];
                    paint.IsStroke = false;

                    canvas.DrawRect(barRect, paint);
                }


                //DRAW WINDOW BOX
                //full height
                var boundaryRect = new SKRect(barRectLeft, barSectionRectTop, barRectRight, barSectionRectBottom);
                using (var paint = new SKPaint())
                {
                    paint.IsAntialias = true;
                    paint.Color = SKColors.LightGray;
                    paint.IsStroke = true;
                    paint.StrokeWidth = 1;

                    // Only the left, bottom and right edges are drawn, leaving each section open
                    // at the top; neighbouring sections overdraw the shared vertical edges.
                    canvas.DrawLine(boundaryRect.TopLeft(), boundaryRect.BottomLeft(), paint);
                    canvas.DrawLine(boundaryRect.BottomLeft(), boundaryRect.BottomRight(), paint);
                    canvas.DrawLine(boundaryRect.BottomRight(), boundaryRect.TopRight(), paint);
                }

                //BOX LABEL - the value is drawn on a path going up from the top of the bar
                var pathLabel = new SKPath();
                pathLabel.MoveTo(new SKPoint(barCenterX, barRectTopNew + 1));
                pathLabel.LineTo(new SKPoint(barCenterX, barRectTopNew - spaceLeftAboveBarForLabel));
                using (var paint = getBarLabelSKPaint())
                {
                    //DRAW THE TEXT ON THE PATH
                    canvas.DrawTextOnPath(zoneValues[zoneNum].ToString("0"), pathLabel, 2, 6, paint);
                }


                //ZONE NUMBER LABEL - LABEL FOR X AXIS BELOW BOXES
                var labelCenterX = barRectLeft + (barRectRight - barRectLeft) / 2;
                // Puts the zone number's baseline 23 px below the section bottom, at y 373.
                var labelBottom = barSectionRectBottom + 23;
                using (var paint = getZoneBoxLabelSKPaint())
                {
                    // Zones are labelled 1 to 10 while the loop index runs 0 to 9.
                    var text = (zoneNum + 1).ToString();
                    canvas.DrawText(text, labelCenterX, labelBottom, paint);//centered below the bar
                }
            }
        }

        /// <summary>
        /// Each paint getter returns a new SKPaint that the caller disposes through its using
        /// block; all three centre-align their text so x positions give the text midpoint.
        /// </summary>
        private SKPaint getZoneBoxLabelSKPaint()
        {
            SKPaint paintss = new SKPaint
            {
                TextSize = 24,
                IsAntialias = true,
                Color = SKColors.Black,
                IsStroke = false,
                TextAlign = SKTextAlign.Center,
                Typeface = SKTypeface.FromFamilyName(
                    "Arial",
                    SKFontStyleWeight.Bold,
                    SKFontStyleWidth.Normal,
                    SKFontStyleSlant.Upright)
            };
            return paintss;
        }

        private SKPaint getBarLabelSKPaint()
        {
            return new SKPaint { TextSize = 20, Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Normal, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright), IsAntialias = true, Color = SKColors.Black, IsStroke = false, TextAlign = SKTextAlign.Center };
        }

        private SKPaint getZoneTitleSKPaint()
        {
            return new SKPaint { TextSize = 30, Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright), IsAntialias = true, Color = SKColors.Black, IsStroke = false, TextAlign = SKTextAlign.Center };
        }
    }
}

/*
 * Draws a fixed 500 by 700 pixel doughnut chart into a SkiaSharp bitmap: a centered title at the
 * top, a two-row legend for the four qualification colors, then one ring arc per entry with its
 * value printed beside it. The constructor turns the qualification-to-color map into legend fill
 * paints. DrawDoughnutChart reads the settings object for the ring width, start angle, margins,
 * title and entries. Layout runs top to bottom and each part's y position is derived from the one
 * above it, so the ring always starts below the second legend row.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CropRecordsPCL.Models;
using SkiaSharp;

namespace DalbeZo.Views.StewardshipReport.StewardshipReportCharts
{
    /// <summary>
    /// This class generates a bitmap image of a stewardship doughnut graph
    /// </summary> 
    public class StewardshipDoughnutGraph
    {
        /// <summary>
        /// Kept by reference and read on every draw, so changes to its entries after construction
        /// appear in the next image.
        /// </summary>
        private readonly StewardshipDoughnutChartSettings _settings;
        /// <summary>
        /// Only used by the constructor to build the four legend paints.
        /// </summary>
        private readonly Dictionary<StewardshipQualification, SKColor> _graphColors;



        private const int
            LegendSquareSize =
                30; //This is the width and height of the legend squares shown along the top of the image.

        private const int
            PaddingBetweenLegendSqAndText =
                10; //This controls how far away from the legend square the text will be

        private const int PaddingBetweenLegendEntries = 10; //This controls how far away each legend entry will be

        /// <summary>
        /// Gap between the outer edge of the ring and a value label, added a second time for labels
        /// of thin slices.
        /// </summary>
        private const int ComponentPadding = 10;

        /// <summary>
        /// The title's x position uses the literal 250, half this width, so the title stays
        /// centered only while the width is 500.
        /// </summary>
        private const int BitmapImageWidth = 500;
        private const int BitmapImageHeight = 700;
        
        //Canvas Text controls
        private const string NotQualifiedText = "Not Qualified";
        private const string BasicText = "Basic";
        private const string IntermediateText = "Intermediate";
        private const string AdvancedText = "Advanced";
        
        /// <summary>
        /// Fill paints for the legend squares, built in the constructor from the supplied colors;
        /// the arcs use each entry's own color instead.
        /// </summary>
        private SKPaint _notQualifiedColor;
        private SKPaint _basicColor;
        private SKPaint _intermediateColor;
        private SKPaint _advancedColor;

        //Paint objects used for the canvas
        private SKPaint _titlePaint = new SKPaint
        {
            TextSize = 32, IsAntialias = true, Color = SKColors.Black,
            Typeface = SKTypeface.FromFamilyName("Hemi Head Rg", SKFontStyleWeight.Normal, SKFontStyleWidth.Normal,
                SKFontStyleSlant.Upright)
        };

        private SKPaint _legendTextPaint = new SKPaint
        {
            TextSize = 20, IsAntialias = true, Color = SKColors.Black,
            Typeface = SKTypeface.FromFamilyName("Calibri", SKFontStyleWeight.Normal, SKFontStyleWidth.Normal,
                SKFontStyleSlant.Upright)
        };

        private SKPaint _doughnutTextPaint = new SKPaint
        {
            TextSize = 25, IsAntialias = true, Color = SKColors.Black, TextAlign = SKTextAlign.Center,
            Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal,
                SKFontStyleSlant.Upright)
        };
        /// <summary>
        /// The map must hold NotQualified, Basic, Intermediate and Advanced, because each is looked
        /// up with the dictionary indexer and a missing key throws.
        /// </summary>
        public StewardshipDoughnutGraph(StewardshipDoughnutChartSettings settings, Dictionary<StewardshipQualification, SKColor> graphColors)
        {
            _settings = settings;
            _graphColors = graphColors;
            _notQualifiedColor = new SKPaint() { Color = _graphColors[StewardshipQualification.NotQualified], IsAntialias = true };
            _basicColor = new SKPaint() { Color = _graphColors[StewardshipQualification.Basic], IsAntialias = true };
            _intermediateColor = new SKPaint() { Color = _graphColors[StewardshipQualification.Intermediate], IsAntialias = true };
            _advancedColor = new SKPaint() { Color = _graphColors[StewardshipQualification.Advanced], IsAntialias = true };
        }

        public SKBitmap DrawDoughnutChart()
        {
            var invariantCulture = CultureInfo.InvariantCulture;
            // A new bitmap on each call; the canvas draws straight into its pixels and the bitmap
            // is handed to the caller.
            var canvasBitmap = new SKBitmap(BitmapImageWidth, BitmapImageHeight);
            var canvas = new SKCanvas(canvasBitmap);
            //Clear / white out the canvas
            canvas.Clear(SKColors.White);
            //The title is drawn, and centered at the top of the canvas
            var textXPosition = (250 - _titlePaint.MeasureText(_settings.Title) / 2);
            // The title baseline sits at its text size, 32 px, so the glyphs start near the top
            // edge.
            var textPosition = _titlePaint.TextSize;
            canvas.DrawText(_settings.Title, textXPosition, textPosition, _titlePaint);
            //Variables used for placing different aspects of the legend into the canvas
            var legendXPosition = _settings.LeftMargin + (90 + _legendTextPaint.MeasureText(BasicText)) / 2;
            // legendXPosition is LeftMargin plus half of 90 plus the width of "Basic"; with
            // LeftMargin 20 and a 50 px word that is 20 + 70 = 90. Both legend rows start from
            // this x.
            var adjustingLegendXPosition = legendXPosition;
            // First-row squares start 20 px under the title baseline, at y 52; the text baseline
            // one legend text size lower, at 72, sits near the square's bottom edge at 82.
            var legendHeight = _titlePaint.TextSize + 20;
            textPosition = legendHeight + _legendTextPaint.TextSize;
            //Legend for first row
            canvas.DrawRect(adjustingLegendXPosition, legendHeight, LegendSquareSize, LegendSquareSize, _notQualifiedColor);
            // 40 moves past the 30 px square plus a 10 px gap before the label.
            adjustingLegendXPosition += 40;
            canvas.DrawText(NotQualifiedText, adjustingLegendXPosition, textPosition, _legendTextPaint);
            // Advancing by the label width plus PaddingBetweenLegendEntries places the row's
            // second square.
            adjustingLegendXPosition += PaddingBetweenLegendEntries + _legendTextPaint.MeasureText(NotQualifiedText);
            canvas.DrawRect(adjustingLegendXPosition, legendHeight, LegendSquareSize, LegendSquareSize, _basicColor);
            adjustingLegendXPosition += 40;
            canvas.DrawText(BasicText, adjustingLegendXPosition, textPosition, _legendTextPaint);
            //Legend for second row
            adjustingLegendXPosition = legendXPosition;
            // The second row sits 40 px lower: squares at y 92 and text baseline at 112.
            legendHeight = legendHeight + 40;
            textPosition = legendHeight + _legendTextPaint.TextSize;
            canvas.DrawRect(adjustingLegendXPosition, legendHeight, LegendSquareSize, LegendSquareSize, _intermediateColor);
            adjustingLegendXPosition += 40;
            canvas.DrawText(IntermediateText, adjustingLegendXPosition, textPosition, _legendTextPaint);
            // Using the width of "Not Qualified" here, as in the first row, puts the Basic and
            // Advanced squares in one column.
            adjustingLegendXPosition += PaddingBetweenLegendEntries + _legendTextPaint.MeasureText(NotQualifiedText);
            canvas.DrawRect(adjustingLegendXPosition, legendHeight, LegendSquareSize, LegendSquareSize, _advancedColor);
            adjustingLegendXPosition += 40;
            canvas.DrawText(AdvancedText, adjustingLegendXPosition, textPosition, _legendTextPaint);
            //Declaring all of the variables we need so we don't have to keep typing them again and again
            var doughnutWidth = _settings.DoughnutWidth;
            var startAngle = _settings.StartingAngle;
            // textPosition still holds the second legend row's baseline; adding half the ring
            // width leaves room for the stroke, which reaches that far outside the oval.
            var doughnutY = textPosition + doughnutWidth / 2;
            var entries = _settings.Entries;
            // The sum covers every entry, so a zero entry takes no share of the circle.
            var totalArea = entries.Sum(colorValuePair => colorValuePair.Value);
            // The circle is sized by the smaller of the height left below doughnutY and the width
            // between the margins, then shrunk by the pixel width of the largest value's text so
            // labels fit outside the ring.
            var availableHeight = Math.Min(BitmapImageHeight - doughnutY, BitmapImageWidth - (_settings.LeftMargin + _settings.RightMargin));
            // Max throws on an empty Entries list, so at least one entry is required.
            var largestValue = entries.Max(x => x.Value);
            var largestValueLength = largestValue.ToString(invariantCulture);
            var lengthOfLargestNumberInPixels = _doughnutTextPaint.MeasureText(largestValueLength);
            availableHeight -= lengthOfLargestNumberInPixels;
            // Example with ring width 40, both margins 20 and a 60 px largest label: doughnutY is
            // 132, availableHeight is min(568, 460) - 60 = 400, startingPoint is (500 - 400 - 40)
            // / 2 = 30, horizontalEndPoint is 430 and centerPointOffset is 35, giving a rectangle
            // from (65, 167) to (430, 532).
            var startingPoint = (BitmapImageWidth - availableHeight - _settings.LeftMargin - _settings.RightMargin) / 2;
            var horizontalEndPoint =
                startingPoint + availableHeight;
            var centerPointOffset = (BitmapImageWidth - horizontalEndPoint) / 2;
            var y2 = doughnutY + availableHeight;
            // Width and height both equal availableHeight minus centerPointOffset, 365 in the
            // example, so the rectangle is always square and the arcs trace a circle.
            var doughnutOval = new SKRect(startingPoint + centerPointOffset, doughnutY + centerPointOffset,
                horizontalEndPoint, y2);
            //This foreach loop goes through each entry, measures the size, and draws the arc onto the canvas
            //Also draws the numbers onto the doughnut
            foreach (var colorValuePair in entries)
            {
                // Zero or negative values draw no arc and no label and leave the start angle
                // unchanged.
                if (colorValuePair.Value <= 0f)
                {
                    continue;
                }
                // The stroke is centered on the oval's edge, so each arc covers half the ring
                // width inside the oval and half outside.
                var arcPaint = new SKPaint
                {
                    Style = SKPaintStyle.Stroke,
                    Color = colorValuePair.Color,
                    StrokeWidth = doughnutWidth,
                    IsAntialias = true
                };
                // Each slice's share of 360 degrees; values 30 and 10 give sweeps of 270 and 90.
                var sweepAngle = colorValuePair.Value / totalArea * 360;
                canvas.DrawArc(doughnutOval, startAngle, sweepAngle, false, arcPaint);
                // Skia measures angles in degrees clockwise from the positive x-axis; the slice's
                // middle angle is converted to radians for Math.Cos and Math.Sin.
                var midpointOfArc = (startAngle + sweepAngle / 2) * Math.PI / 180;
                // Half the oval width plus half the ring plus ComponentPadding puts the label just
                // past the outer edge: 182.5 + 20 + 10 = 212.5 in the example.
                var textSpawnRadius = doughnutOval.Width / 2 + doughnutWidth / 2 + ComponentPadding;
                // Slices under 20 degrees have short arcs, so their labels are pushed a further
                // half ring plus 20 px out, to 252.5 in the example.
                if (sweepAngle < 20)
                {
                    textSpawnRadius += doughnutWidth / 2 + ComponentPadding + 10;
                }
                var textX = doughnutOval.MidX + textSpawnRadius * (float)Math.Cos(midpointOfArc);
                var textY = doughnutOval.MidY + textSpawnRadius * (float)Math.Sin(midpointOfArc);
                // The invariant culture keeps a dot as the decimal separator; the text is centered
                // on textX and textY is its baseline.
                canvas.DrawText(colorValuePair.Value.ToString(invariantCulture), textX, textY, _doughnutTextPaint);
                // Moving the start angle by this sweep makes the next slice begin where this one
                // ended.
                startAngle += sweepAngle;
            }

            return canvasBitmap;
        }
    }
}

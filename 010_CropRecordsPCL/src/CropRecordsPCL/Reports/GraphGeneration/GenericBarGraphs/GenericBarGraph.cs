using CropRecordsPCL.Helper;
using SkiaSharp;

namespace CropRecordsPCL.Reports.GraphGeneration.GenericBarGraphs
{
    /// <summary>
    /// Base for bar charts drawn with SkiaSharp. Callers set the size, MaxValue and BarGraphData
    /// before calling Save or ToByteArray, and each bar's height is its DataValue as a fraction of
    /// MaxValue.
    /// </summary>
    public abstract class GenericBarGraph
    {
        public string Title { get; set; } = "";

        public string VerticalAxisLabel { get; set; } = "";

        public string HorizontalAxisLabel { get; set; } = "";

        private readonly float _titleHeight = 22;
        private readonly float _axisLabelHeight = 20;


        public long ImageWidth { get; set; }
        public long ImageHeight { get; set; }
        /// <summary>
        /// This is the value that fills the full plot height, and it is also printed as the top y
        /// axis label. If it is zero, every bar's fraction becomes infinite or NaN.
        /// </summary>
        public double MaxValue { get; set; }

        public string DataValueUnit { get; set; } = "";

        /// <summary>
        /// Each entry gets an equal-width slot, in list order. The bars, the values above them and
        /// the labels below all use the same tiling, so they line up.
        /// </summary>
        public List<GenericBarGraphData> BarGraphData { get; set; } = [];



        /// <summary>
        /// Draws onto a white bitmap and writes a PNG to filePath through the helper. It returns
        /// false even after writing the file, so the result says nothing about success.
        /// </summary>
        public bool Save(string filePath)
        {
            // Create empty bitmap
            SKBitmap bmp = new(new SKImageInfo((int)ImageWidth, (int)ImageHeight));

            // Claim canvas for drawing on bitmap
            using (var canvas = new SKCanvas(bmp))
            {

                // Set background colour of canvas to white
                canvas.Clear(SKColors.White);

                // Draw chart title
                DrawTitle(canvas, Title, _titleHeight, ImageWidth, ImageHeight);

                // Draw chart horizontal axis label
                DrawHorizontalAxisLabel(canvas, HorizontalAxisLabel, _axisLabelHeight, ImageWidth, ImageHeight);

                // Draw chart vertical axis label
                DrawVerticalAxisLabel(canvas, VerticalAxisLabel, _axisLabelHeight, ImageWidth, ImageHeight);

                // Calculate chart bounds remaining
                var chartBounds = new SKRect(40, 60, ImageWidth - 10, ImageHeight - 40);

                // Draw chart border
                DrawBarsBorder(canvas, chartBounds);

                // Draw chart bars
                DrawBars(canvas, BarGraphData, chartBounds, MaxValue);

                // Draw y axis values 
                DrawYAxisValues(canvas, chartBounds, MaxValue, DataValueUnit);

                // Draw top area with value of bars visable
                var topArea = new SKRect(40, 30, ImageWidth - 10, 30 + 18);

                // The value strip spans y 30 to 48, just above the plot top at 60, and is tiled
                // the same way as the bars so each value sits over its own bar.
                DrawXAxisValuesAtTop(canvas, BarGraphData, topArea, DataValueUnit);

                //Draw x axis labels
                var xAxisLabelBounds = new SKRect(40, ImageHeight - 40, ImageWidth - 10, ImageHeight - 20);

                // The label strip spans y ImageHeight-40 to ImageHeight-20, directly under the
                // plot, which leaves the bottom 20 pixels for the horizontal axis label.
                DrawXAxisLabels(canvas, BarGraphData, xAxisLabelBounds);
            }



            // Encode the image as a PNG
            Helper.Bitmap_Helper.SaveSKBitmapAsPNG(bmp, filePath, 80);


            return false;
        }

        /// <summary>
        /// Same drawing steps as Save, so a layout change must be made in both. The result is
        /// returned as PNG bytes instead of a file.
        /// </summary>
        public byte[] ToByteArray()
        {
            // Create empty bitmap
            SKBitmap bmp = new(new SKImageInfo((int)ImageWidth, (int)ImageHeight));
            // Claim canvas for drawing on bitmap
            using (var canvas = new SKCanvas(bmp))
            {

                // Set background colour of canvas to white
                canvas.Clear(SKColors.White);

                // Draw chart title
                DrawTitle(canvas, Title, _titleHeight, ImageWidth, ImageHeight);

                // Draw chart horizontal axis label
                DrawHorizontalAxisLabel(canvas, HorizontalAxisLabel, _axisLabelHeight, ImageWidth, ImageHeight);

                // Draw chart vertical axis label
                DrawVerticalAxisLabel(canvas, VerticalAxisLabel, _axisLabelHeight, ImageWidth, ImageHeight);

                // Calculate chart bounds remaining
                var chartBounds = new SKRect(40, 60, ImageWidth - 10, ImageHeight - 40);

                // Draw chart border
                DrawBarsBorder(canvas, chartBounds);

                // Draw chart bars
                DrawBars(canvas, BarGraphData, chartBounds, MaxValue);

                // Draw y axis values 
                DrawYAxisValues(canvas, chartBounds, MaxValue, DataValueUnit);

                // Draw top area with value of bars visable
                var topArea = new SKRect(40, 30, ImageWidth - 10, 30 + 18);

                DrawXAxisValuesAtTop(canvas, BarGraphData, topArea, DataValueUnit);

                //Draw x axis labels
                var xAxisLabelBounds = new SKRect(40, ImageHeight - 40, ImageWidth - 10, ImageHeight - 20);

                DrawXAxisLabels(canvas, BarGraphData, xAxisLabelBounds);
            }

            using SKImage image = SKImage.FromBitmap(bmp);
            using SKData data = image.Encode(SKEncodedImageFormat.Png, 100);

            return data.ToArray();
        }

        #region Chart Drawing Methods


        /// <summary>
        /// Draws the title of the chart
        /// </summary>
        private static void DrawTitle(SKCanvas canvas, string title, float titleHeight, float width, float height)
        {
            // Define paint object used during drawing process
            using var paintTitle = new SKPaint();

            // Define paint values
            paintTitle.TextSize = titleHeight;
            // The title's baseline is at y = TextSize (22), so the title sits in the top strip
            // above the value row at y 30.
            paintTitle.Typeface = SKTypeface.FromFamilyName("Sans Serif", SKFontStyle.Bold);
            paintTitle.IsAntialias = true;
            paintTitle.Color = SKColors.Black;
            paintTitle.Style = SKPaintStyle.Fill;
            paintTitle.TextAlign = SKTextAlign.Center;
            paintTitle.LcdRenderText = true;
            paintTitle.SubpixelText = true;
            paintTitle.HintingLevel = SKPaintHinting.Full;

            // Draw title on canvas
            canvas.DrawText(title, width / 2, paintTitle.TextSize, paintTitle);
        }

        /// <summary>
        /// Draws the horizontal axis label of the chart
        /// </summary>
        private static void DrawHorizontalAxisLabel(SKCanvas canvas, string axisLabel, float axisLabelHeight, float width, float height)
        {
            // Define paint object used during drawing process
            using var paintLabel = new SKPaint();

            // Define paint values
            paintLabel.TextSize = axisLabelHeight;
            paintLabel.IsAntialias = true;
            paintLabel.Typeface = SKTypeface.FromFamilyName("Sans Serif", SKFontStyle.Bold);
            paintLabel.Color = SKColors.Black;
            paintLabel.Style = SKPaintStyle.StrokeAndFill;
            paintLabel.TextAlign = SKTextAlign.Center;

            // Draw the axis label onto the canvas
            canvas.DrawText(axisLabel, width / 2, height - 1, paintLabel);

        }


        /// <summary>
        /// Draws the vertical axis label of the chart
        /// </summary>
        private static void DrawVerticalAxisLabel(SKCanvas canvas, string axisLabel, float axisLabelHeight, float width, float height)
        {
            // Define paint object used during drawing process
            using var paintLabel = new SKPaint();

            // Define paint values
            paintLabel.TextSize = axisLabelHeight;
            paintLabel.IsAntialias = true;
            paintLabel.Typeface = SKTypeface.FromFamilyName("Sans Serif", SKFontStyle.Bold);
            paintLabel.Color = SKColors.Black;
            paintLabel.IsStroke = false;
            paintLabel.TextAlign = SKTextAlign.Center;


            // Determine width of text
            var textWidth = paintLabel.MeasureText(axisLabel);

            var skPath = new SKPath();
            // Path runs bottom to top so the text reads upwards
            skPath.MoveTo(axisLabelHeight + 4, (height / 2) + (textWidth / 2));
            skPath.LineTo(axisLabelHeight + 4, (height / 2) - (textWidth / 2));
            canvas.DrawTextOnPath(axisLabel, skPath, 0, 0, paintLabel);
        }


        /// <summary>
        /// Draws the bars boarder
        /// </summary>
        private static void DrawBarsBorder(SKCanvas canvas, SKRect bounds)
        {
            // Define paint object used during drawing process
            using var paintArea = new SKPaint();

            // Define paint values
            paintArea.IsAntialias = true;
            paintArea.Color = SKColors.Gray;
            paintArea.IsStroke = true;
            paintArea.StrokeWidth = 1f;

            // Draw rect on canvas
            canvas.DrawRect(bounds, paintArea);

        }

        /// <summary>
        /// Draws the individual bar graphs
        /// </summary>
        private static void DrawBars(SKCanvas canvas, List<GenericBarGraphData> barGraphData, SKRect bounds, double maxValue)
        {
            // An empty list produces no tiles, so no bars are drawn.
            var tiledSKRects = TileSKRectHorizontally(bounds, barGraphData.Count);

            // Draw each data value
            var counter = 0;
            foreach (var data in barGraphData)
            {
                var singleTiledSKRect = tiledSKRects[counter];

                DrawSingleBarGraph(canvas, singleTiledSKRect, data, maxValue);

                counter++;
            }
        }

        /// <summary>
        /// Draws a single bar graph based on provided info
        /// </summary>
        private static void DrawSingleBarGraph(SKCanvas canvas, SKRect singleBarBounds, GenericBarGraphData barGraphData, double maxValue)
        {
            // calculate percentage value
            var percentage = Convert.ToSingle(barGraphData.DataValue / maxValue);

            // Calculate stroke rectangle data value
            var lowerBounds = GetBottomXPercentOfRectangle(singleBarBounds, 1 - percentage);

            // Define paint object used during drawing process
            using var paintArea = new SKPaint();

            // Define paint values
            paintArea.IsAntialias = true;
            paintArea.Color = barGraphData.Color;
            paintArea.IsStroke = false;


            canvas.DrawRect(lowerBounds, paintArea);


            // Draw CV variance
            if (barGraphData.CVValue != 0)
            {
                // Calculate the x center for the CV
                var middleX = (singleBarBounds.Left + (singleBarBounds.Width / 2));

                // Calculate the top position for the CV
                var startCVPercentage = Convert.ToSingle(barGraphData.DataValue * (1 + barGraphData.CVValue) / maxValue);
                // Example: DataValue 100, CV 0.1, maxValue 200 gives a whisker top at 0.55 of the
                // height measured from the bottom.
                var startCV = singleBarBounds.Top + (singleBarBounds.Height * (1f - startCVPercentage));

                // The whisker ends are clamped to the slot so the line never leaves the plot area.
                var adjustedStartCV = FloatHelper.Clamp(startCV, singleBarBounds.Top, singleBarBounds.Bottom);

                // Calculate the bottom position for the CV
                var endCVPercentage = Convert.ToSingle(barGraphData.DataValue * (1.0 - barGraphData.CVValue) / maxValue);
                var endCV = singleBarBounds.Top + (singleBarBounds.Height * (1f - endCVPercentage));

                var adjustedEndCV = FloatHelper.Clamp(endCV, singleBarBounds.Top, singleBarBounds.Bottom);

                // Calculate the width of the modifier
                var modifierWidth = 3;

                // Define SKPoints for verticle line

                var startPoint = new SKPoint(middleX, adjustedStartCV);
                var startModifierLeft = new SKPoint(middleX - modifierWidth, adjustedStartCV);
                var startModifierRight = new SKPoint(middleX + modifierWidth, adjustedStartCV);

                var endPoint = new SKPoint(middleX, adjustedEndCV);
                var endModifierLeft = new SKPoint(middleX - modifierWidth, adjustedEndCV);
                var endModifierRight = new SKPoint(middleX + modifierWidth, adjustedEndCV);

                // Define paint object used during drawing process
                using (var paintLinesArea = new SKPaint())
                {
                    // Define paint values
                    paintLinesArea.IsAntialias = true;
                    paintLinesArea.Color = SKColors.Black;
                    paintLinesArea.IsStroke = true;
                    paintLinesArea.StrokeWidth = 1.0f;


                    canvas.DrawLine(startPoint, endPoint, paintLinesArea);

                    // Prevent modifiers from running off top of graph
                    if (startCV == adjustedStartCV)
                    {
                        canvas.DrawLine(startModifierLeft, startModifierRight, paintLinesArea);
                    }

                    // Prevent modifiers from running off bottom of graph
                    if (endCV == adjustedEndCV)
                    {
                        canvas.DrawLine(endModifierLeft, endModifierRight, paintLinesArea);
                    }

                }
            }

        }



        /// <summary>
        /// Draws the bars x axis labels
        /// </summary>
        private static void DrawXAxisLabels(SKCanvas canvas, List<GenericBarGraphData> barGraphData, SKRect bounds)
        {


            // Split out available rectangle horintally
            var tiledSKRects = TileSKRectHorizontally(bounds, barGraphData.Count);

            // Draw each data value
            var counter = 0;
            foreach (var data in barGraphData)
            {
                var singleTiledSKRect = tiledSKRects[counter];

                DrawSingleXAxisLabel(canvas, singleTiledSKRect, data);

                counter++;
            }
        }


        /// <summary>
        /// Draws a single bars x axis label
        /// </summary>
        private static void DrawSingleXAxisLabel(SKCanvas canvas, SKRect singleXAxisLabelBounds, GenericBarGraphData barGraphData)
        {
            // Define paint object used during drawing process
            using var paintBarLabel = new SKPaint();

            // Define paint values
            paintBarLabel.TextSize = singleXAxisLabelBounds.Height - 2;
            paintBarLabel.Typeface = SKTypeface.FromFamilyName("Sans Serif", SKFontStyle.Bold);
            paintBarLabel.IsAntialias = true;
            paintBarLabel.Color = SKColors.Black;
            paintBarLabel.IsStroke = false;
            paintBarLabel.TextAlign = SKTextAlign.Center;

            // Calculate center point
            var textLeft = singleXAxisLabelBounds.Left + (singleXAxisLabelBounds.Width / 2);
            var textBottom = singleXAxisLabelBounds.Top + singleXAxisLabelBounds.Height;

            // Draw the axis label onto the canvas
            canvas.DrawText(barGraphData.Title, textLeft, textBottom, paintBarLabel);
        }

        /// <summary>
        /// Draw the values at the top of the chart
        /// </summary>
        private static void DrawXAxisValuesAtTop(SKCanvas canvas, List<GenericBarGraphData> barGraphData, SKRect bounds, string dataValueUnit)
        {


            // Split out available rectangle horintally
            var tiledSKRects = TileSKRectHorizontally(bounds, barGraphData.Count);

            // Draw each data value
            var counter = 0;
            foreach (var data in barGraphData)
            {
                var singleTiledSKRect = tiledSKRects[counter];

                DrawSingleXAxisValueAtTop(canvas, singleTiledSKRect, data, dataValueUnit);

                counter++;
            }
        }

        /// <summary>
        /// Draw a single x axis value at the top of the chart
        /// </summary>
        private static void DrawSingleXAxisValueAtTop(SKCanvas canvas, SKRect singleXAxisLabelBounds, GenericBarGraphData barGraphData, string dataValueUnit)
        {
            // Define paint object used during drawing process
            using var paintBarLabel = new SKPaint();

            // Define paint values
            paintBarLabel.TextSize = 20;
            paintBarLabel.IsAntialias = true;
            paintBarLabel.Color = SKColors.Black;
            paintBarLabel.Typeface = SKTypeface.FromFamilyName("Sans Serif", SKFontStyle.Bold);
            paintBarLabel.TextAlign = SKTextAlign.Center;
            paintBarLabel.Style = SKPaintStyle.Fill;

            // Calculate center point
            var textLeft = singleXAxisLabelBounds.Left + (singleXAxisLabelBounds.Width / 2);
            // Adding 3 pixels puts the baseline slightly below the 18-pixel strip, so 20-pixel
            // text fits between the title and the plot.
            var textBottom = singleXAxisLabelBounds.Top + singleXAxisLabelBounds.Height + 3;

            // Draw the axis label onto the canvas
            canvas.DrawText(barGraphData.DataValue.ToString("0") + dataValueUnit, textLeft, textBottom, paintBarLabel);
        }

        /// <summary>
        /// Draw the y axis values
        /// </summary>
        private static void DrawYAxisValues(SKCanvas canvas, SKRect barsBounds, double yMax, string dataValueUnit)
        {
            // Define YMax bounds rect
            var yMaxBounds = new SKRect(5, barsBounds.Top - 5, barsBounds.Left, barsBounds.Top + 20);

            DrawYAxisValue(canvas, yMaxBounds, yMax, dataValueUnit);


            // Define YMin bounds rect
            var yMinBounds = new SKRect(5, barsBounds.Bottom - 5, barsBounds.Left, barsBounds.Bottom - 5);

            DrawYAxisValue(canvas, yMinBounds, 0, dataValueUnit);



        }

        private static void DrawYAxisValue(SKCanvas canvas, SKRect yMaxBounds, double yMax, string dataValueUnit)
        {
            // Define paint object used during drawing process
            using var paintYAxisValue = new SKPaint();

            // Define paint values
            paintYAxisValue.TextSize = 20;
            paintYAxisValue.Typeface = SKTypeface.FromFamilyName("Sans Serif", SKFontStyle.Bold);
            paintYAxisValue.IsAntialias = true;
            paintYAxisValue.Color = SKColors.Black;
            paintYAxisValue.IsStroke = false;
            paintYAxisValue.TextAlign = SKTextAlign.Center;
            // Calculate center point
            var textLeft = yMaxBounds.Left + (yMaxBounds.Width / 2);
            var textBottom = yMaxBounds.Top + yMaxBounds.Height - 1;

            // Draw the axis label onto the canvas
            canvas.DrawText(yMax.ToString("0") + dataValueUnit, textLeft, textBottom, paintYAxisValue);
        }



        #endregion

        #region Geometry

        /// <summary>
        /// Tiles an sk rectangle horizotally and returns a list of rectangles
        /// </summary>
        private static List<SKRect> TileSKRectHorizontally(SKRect skRect, int numberOfTiles)
        {
            List<SKRect> listOfTiledSKRects = [];


            // With numberOfTiles 0 this divides by zero, but the loop does not run and an empty
            // list is returned. Example: a width of 300 with 3 tiles gives 100 per tile.
            var splitWidth = skRect.Width / numberOfTiles;
            var relativePositionX = skRect.Left;

            for (int i = 0; i < numberOfTiles; i++)
            {
                var tiledSKRect = new SKRect(relativePositionX, skRect.Top, relativePositionX + splitWidth, skRect.Bottom);
                listOfTiledSKRects.Add(tiledSKRect);

                relativePositionX = relativePositionX + splitWidth;
            }

            return listOfTiledSKRects;
        }

        /// <summary>
        /// Returns the part of a rect from the given percentage of its height down to its bottom
        /// </summary>
        private static SKRect GetBottomXPercentOfRectangle(SKRect skRect, float percent)
        {
            // In this method, percent is the fraction of the height cut from the top, and the rest
            // down to the bottom is returned. Example: Top 60, Bottom 260, percent 0.75 gives a
            // new top of 210.
            var height = skRect.Top + ((skRect.Bottom - skRect.Top) * percent);

            return new SKRect(skRect.Left, height, skRect.Right, skRect.Bottom);
        }


        #endregion



    }


    /// <summary>
    /// Holds one bar: its label, value, CV fraction for the whisker (0 means no whisker) and fill
    /// colour.
    /// </summary>
    public class GenericBarGraphData
    {
        public string Title { get; protected set; }
        public double DataValue { get; protected set; }

        public double CVValue { get; protected set; }
        public SKColor Color { get; set; }

        
        public GenericBarGraphData(string title, double dataValue, double dataCVValue, SKColor color)
        {
            Title = title;
            DataValue = dataValue;
            Color = color;
            CVValue = dataCVValue;
        }

    }
}

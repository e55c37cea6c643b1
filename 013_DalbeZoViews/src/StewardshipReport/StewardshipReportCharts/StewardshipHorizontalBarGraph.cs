using SkiaSharp;
using CropRecordsPCL.Models;
using System.Globalization;

namespace DalbeZo.Views.StewardshipReport.StewardshipReportCharts;

/// <summary>
/// Generates a horizontal bar graph representing the total nutrients applied by each stewardship qualification.
/// </summary>
public class StewardShipHorizontalBarGraph
{
    private readonly StewardshipHorizontalBarGraphSettings _settings;
    private readonly Dictionary<StewardshipQualification, SKColor> _graphColors;

    // settings
    private const int LegendSquareSize = 30;
    private const int PaddingBetweenLegendSqAndText = 10;
    private const int PaddingBetweenLegendEntries = 10;
    private const int ComponentPadding = 10;
    private const int BitmapImageWidth = 500;
    private const int BarHeightPadding = 5;

    // Stewardship Qualification Text
    private const string NotQualifiedText = "Not Qualified";
    private const string BasicText = "Basic";
    private const string IntermediateText = "Intermediate";
    private const string AdvancedText = "Advanced";

    // SKPaints
    private SKPaint _titlePaint = new()
    {
        TextSize = 32,
        IsAntialias = true,
        Color = SKColors.Black,
        Typeface = SKTypeface.FromFamilyName("Hemi Head Rg")
    };

    private SKPaint _barLabelTextPaint = new()
    {
        TextSize = 20,
        IsAntialias = true,
        Color = SKColors.Black,
        Typeface = SKTypeface.FromFamilyName("Calibri")
    };

    private SKPaint _notQualifiedColor;
    private SKPaint _basicColor;
    private SKPaint _intermediateColor;
    private SKPaint _advancedColor;

    private SKPaint _segmentLabelTextPaint = new()
    {
        TextSize = 15,
        IsAntialias = true,
        Color = SKColors.Black,
        Typeface = SKTypeface.FromFamilyName("Calibri")
    };

    private SKPaint _legendTextPaint = new()
    {
        TextSize = 20,
        IsAntialias = true,
        Color = SKColors.Black,
        Typeface = SKTypeface.FromFamilyName("Calibri")
    };

    private SKPaint _xAxisPaint = new()
    {
        TextSize = 15,
        IsAntialias = true,
        Color = SKColors.Black,
        Typeface = SKTypeface.FromFamilyName("Calibri")
    };

    public StewardShipHorizontalBarGraph(StewardshipHorizontalBarGraphSettings settings, Dictionary<StewardshipQualification, SKColor> graphColors)
    {
        _settings = settings;
        _graphColors = graphColors;

        // Each lookup throws KeyNotFoundException if the colour dictionary lacks any of the four
        // qualification levels, so callers must supply all four.
        _notQualifiedColor = new SKPaint
        {
            Color = _graphColors[StewardshipQualification.NotQualified],
            IsAntialias = true
        };

        _basicColor = new SKPaint
        {
            Color = _graphColors[StewardshipQualification.Basic],
            IsAntialias = true
        };

        _intermediateColor = new SKPaint
        {
            Color = _graphColors[StewardshipQualification.Intermediate],
            IsAntialias = true
        };

        _advancedColor = new SKPaint
        {
            Color = _graphColors[StewardshipQualification.Advanced],
            IsAntialias = true
        };
    }

    /// <summary>
    /// Uses the settings set in the constructor to draw the bar graph.
    /// </summary>
    /// <returns>An SKBitmap object that can be saved to a file.</returns>
    public SKBitmap DrawBarGraph()
    {
        var enUS = CultureInfo.InvariantCulture;

        // CALCULATIONS

        // total image height:
        // title (text size + padding)
        // legend (two rows * legend square size + text size, spacing between rows, padding)
        // space between legend and chart
        // for each bar entry (bar height + bar spacing)
        // draw x axis labels (text size)
        // top margin
        // bottom margin
        var imageHeight = CalculateImageHeight();

        // total image width = image width
        int imageWidth = BitmapImageWidth;

        // create image and canvas
        var image = new SKBitmap(imageWidth, (int)imageHeight);
        var canvas = new SKCanvas(image);
        canvas.Clear(SKColors.White);

        // find the longest bar label to use as an offset for the bars
        var barLabelLengthInPixels = FindLongestLabelinPixels(_settings.BarData.Keys, _barLabelTextPaint);

        // DRAW START
        // draw title:
        // align the title to the center
        var titleX = imageWidth / 2f - _titlePaint.MeasureText(_settings.Title) / 2;
        var titleY = _titlePaint.TextSize;

        // draw title text on the canvas
        canvas.DrawText(_settings.Title, titleX, titleY, _titlePaint);

        // draw legend:
        var legendX = _settings.LeftMargin + (90 + _legendTextPaint.MeasureText(BasicText)) / 2;
        var currX = legendX;

        // first row of legend is at title text size plus padding
        var legendY = _titlePaint.TextSize + ComponentPadding * 2;
        var legendTextY = legendY + _legendTextPaint.TextSize;

        // draw not qualified legend entry
        // calculate square start coordinates to draw legend square
        canvas.DrawRect(currX, legendY, LegendSquareSize, LegendSquareSize, _notQualifiedColor);

        // adjust current x by legend square size + padding for text
        currX += LegendSquareSize + PaddingBetweenLegendSqAndText;

        // draw legend text
        canvas.DrawText(NotQualifiedText, currX, legendTextY, _legendTextPaint);

        // adjust current x by text width for next legend entry + padding
        currX += PaddingBetweenLegendSqAndText + _legendTextPaint.MeasureText(NotQualifiedText);

        // draw basic legend entry
        canvas.DrawRect(currX, legendY, LegendSquareSize, LegendSquareSize, _basicColor);
        currX += LegendSquareSize + PaddingBetweenLegendSqAndText;
        canvas.DrawText(BasicText, currX, legendTextY, _legendTextPaint);

        // reset currX and adjust legend row
        currX = legendX;
        legendY += LegendSquareSize + PaddingBetweenLegendEntries;
        legendTextY = legendY + _legendTextPaint.TextSize;

        // draw intermediate legend entry
        canvas.DrawRect(currX, legendY, LegendSquareSize, LegendSquareSize, _intermediateColor);
        currX += LegendSquareSize + PaddingBetweenLegendSqAndText;
        canvas.DrawText(IntermediateText, currX, legendTextY, _legendTextPaint);

        // adjust currX for next legend entry
        currX += PaddingBetweenLegendSqAndText + _legendTextPaint.MeasureText(NotQualifiedText);

        // draw advanced legend entry
        canvas.DrawRect(currX, legendY, LegendSquareSize, LegendSquareSize, _advancedColor);
        currX += LegendSquareSize + PaddingBetweenLegendSqAndText;
        canvas.DrawText(AdvancedText, currX, legendTextY, _legendTextPaint);

        // calculate x axis
        var maxBarValue = _settings.BarData.Values.Max(x => x.Sum(valueColorPair => valueColorPair.value));

        // the maximum bar width excluding bar labels length (left margin, right margin, base bar length excluding bar label length)
        var maxChartWidth = imageWidth - barLabelLengthInPixels - _settings.LeftMargin - _settings.RightMargin;

        // calculate value - width pairs
        var axisValues = SetAxisValues(maxBarValue, maxChartWidth, 4);

        // first = max value, second = its corresponding width relevant to the axis values (needed to draw each bar correctly)
        var highestBarValue = axisValues.Max(x => x.value);
        // Widths are scaled against the rounded-up axis maximum, not the largest bar, so bars line
        // up with the axis ticks; e.g. a max total of 730 rounds to 800, and 400 then spans half
        // the axis width.
        var highestBarValueRelevantToAxisValuesForCalculations = axisValues.Max(x => x.width);

        // set the starting coordinates before drawing to prevent render issues. For the x coordinate, we setting it here allows us to account for word size; for the
        // y coordinate we are essentially setting the 'top' of the bars, and each label is offset by the text size
        // We account for the legend's size
        var currX1 = _settings.LeftMargin;
        // Bars start below the second legend row's text baseline, so this depends on legendTextY
        // having been moved to the second row above.
        var currY1 = legendTextY + ComponentPadding * 2;

        foreach (var (key, values) in _settings.BarData)
        {
            // Calculate the total value for the current bar
            var totalBarValue = values.Sum(x => x.value);

            // Set the baseline of the bar label
            var labelY = currY1 + _barLabelTextPaint.TextSize;

            // Set the label's len so we know when to start/end drawing the bars
            var barLabelLen = _barLabelTextPaint.MeasureText(key);
            // Right-aligns each label against the longest one, so every bar begins at the same x
            // whatever its label length.
            currX1 = _settings.LeftMargin + barLabelLengthInPixels - barLabelLen;
            canvas.DrawText(key, currX1, labelY, _barLabelTextPaint);

            // switch to 0 for finding coordinates for each sub bar
            currX1 += barLabelLen + PaddingBetweenLegendSqAndText;

            foreach (var (value, color) in values)
            {
                SKPaint barPain = new()
                {
                    Style = SKPaintStyle.Fill,
                    Color = color,
                    IsAntialias = true
                };

                // width of current value entry (in pixels)
                var widthForCurrValueInPixels = value / highestBarValue * highestBarValueRelevantToAxisValuesForCalculations;

                var barLength = SKRect.Create(currX1, currY1, widthForCurrValueInPixels, _settings.BarHeight);
                canvas.DrawRect(barLength, barPain);

                // calculate the percentage the bar value makes up the total bar value
                var percentage = (value / totalBarValue * 100);
                var percentageLabel = Math.Round(percentage, 1).ToString(enUS) + "%";

                // calculate where the text should go (x,y)
                var labelPercentageLen = _segmentLabelTextPaint.MeasureText(percentageLabel);
                var labelHeight = _segmentLabelTextPaint.TextSize;
                var percentageLabelX = barLength.MidX - labelPercentageLen / 2;
                var percentageLabelY = barLength.MidY + labelHeight / 2;

                // Zero-width segments get no label, and labels wider than their segment are
                // skipped rather than overflowing into the neighbour.
                if (percentage != 0)
                {
                    if (widthForCurrValueInPixels >= labelPercentageLen)
                    {
                        canvas.DrawText(percentageLabel, percentageLabelX, percentageLabelY, _segmentLabelTextPaint);
                    }
                }

                // Increment the horizontal positions to make the next small bar
                currX1 += widthForCurrValueInPixels;
            }

            // Add white space between each larger bar
            currY1 += _settings.BarHeight + _settings.BarSpacing + BarHeightPadding;
        }

        // draw axes
        // x axis
        var currX2 = barLabelLengthInPixels + PaddingBetweenLegendSqAndText + _settings.LeftMargin;
        // The axis row sits 10 px below the last bar's bottom spacing; CalculateImageHeight only
        // reserves the x-axis text size for it.
        var currY2 = currY1 + 10;
        foreach (var (valueToDraw, widthOfValue) in axisValues)
        {
            var axisValueString = valueToDraw.ToString(enUS);
            var xAxisValueWidth = _xAxisPaint.MeasureText(axisValueString);
            // Each tick label is centred on its pixel position, measured from the same x origin
            // the bars use.
            var xAxisValueX = currX2 + widthOfValue - xAxisValueWidth / 2;
            canvas.DrawText(axisValueString, xAxisValueX, currY2, _xAxisPaint);
        }

        return image;
    }

    /// <summary>
    /// Returns 0 for an empty label set, which leaves no label column before the bars.
    /// </summary>
    private float FindLongestLabelinPixels(IEnumerable<string> labels, SKPaint labelPaint)
    {
        var longestLabelInPixels = 0F;

        foreach (var label in labels)
        {
            var labelLength = labelPaint.MeasureText(label);

            if (labelLength > longestLabelInPixels)
            {
                longestLabelInPixels = labelLength;
            }
        }

        return longestLabelInPixels;
    }

    /// <summary>
    /// Adds up all coloring needed for each part of the image:
    /// - Top margin, bottom margin
    /// - Title and legend height
    /// - Spacing between each bar
    /// - Chart height = heights of each bar + 5px padding each
    /// - Height of X Axis labels (text size)
    /// </summary>
    /// <returns>Total height.</returns>
    private float CalculateImageHeight()
    {
        // start off with the title and legend height
        float imageHeight = 170;

        // if there is no title, nothing should be drawn
        if (string.IsNullOrEmpty(_settings.Title))
        {
            // A zero height reaches the SKBitmap constructor in DrawBarGraph, so callers must set
            // a title before drawing.
            return 0;
        }

        foreach (var (_, value) in _settings.BarData)
        {
            imageHeight += _settings.BarHeight + _settings.BarSpacing + BarHeightPadding;
        }

        imageHeight += _xAxisPaint.TextSize;
        imageHeight += _settings.TopMargin + _settings.BottomMargin;

        return imageHeight;
    }

    /// <summary>
    /// Determine the value of each bar entry to display as well as the pixel width of the value,
    /// used for calculating the bar's width for each section.
    /// </summary>
    /// <returns>A list of pairs, where the first element is the value to display,
    /// and the second element is the width based on the max bar total.</returns>
    private List<(float value, float width)> SetAxisValues(float maxBarTotal, float maxChartWidth, int numberOfValues)
    {
        var axisValues = new List<(float value, float width)>();

        double maxGraphValue;
        // Rounds the axis maximum up to the next 100 below 1000 and to the next 500 above; e.g.
        // 730 becomes 800 and 1210 becomes 1500. A total of 0 gives 0 and the later divisions
        // produce NaN widths.
        if (maxBarTotal < 1000)
        {
            maxGraphValue = Math.Ceiling(maxBarTotal / 100.0) * 100.0;
        }
        else
        {
            maxGraphValue = Math.Ceiling(maxBarTotal / 500.0) * 500.0;
        }

        // store the intervals to use as pairs for the horizontal axis
        var interval = maxGraphValue / numberOfValues;

        // Produces numberOfValues + 1 evenly spaced ticks including 0; e.g. 800 with 4 gives 0,
        // 200, 400, 600, 800.
        var outValues = Enumerable.Range(0, numberOfValues + 1).Select(n => 0 + (n * interval)).ToArray();

        // Find the width in pixels the axis labels take up and store that in the max chart width.
        var axisLabel = outValues.Last();
        var axisLabelWidth = _barLabelTextPaint.MeasureText(axisLabel.ToString(CultureInfo.InvariantCulture));
        // Reserves room for half-overhanging text of the widest tick label so the last label is
        // not clipped at the right edge.
        maxChartWidth = maxChartWidth - axisLabelWidth;

        // Calculate the pixel width that each axis value is said to take up
        foreach (var value in outValues)
        {
            var widthInPixel = (float)(value / maxGraphValue) * maxChartWidth;
            axisValues.Add(((float)value, widthInPixel));
        }

        return axisValues;
    }
}

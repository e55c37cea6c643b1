using SkiaSharp;
using MathNet.Numerics.Statistics;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using static CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.Extensions.GraphExtensions;
using static CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.Extensions.SkiaSharpExtensions;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.BoxPlotZoneChart;

public readonly struct QuartileData(double firstQuartile, double median, double thirdQuartile, double lowerWhisker, double upperWhisker)
{
	public readonly double FirstQuartile = firstQuartile;
	public readonly double Median = median;
	public readonly double ThirdQuartile = thirdQuartile;
	public readonly double LowerWhisker = lowerWhisker;
	public readonly double UpperWhisker = upperWhisker;
}

[SRDISingleton]
public class BoxPlotZoneChartGenerator
{
	public bool DrawChart(string filePath, BoxPlotZoneChartData data)
	{
		return DrawChart(filePath, data, BoxPlotZoneChartParameters.Default);
	}

	public bool DrawChart(string filePath, BoxPlotZoneChartData data, BoxPlotZoneChartParameters parameters)
	{
		// With no value above zero the y-axis interval is zero, so nothing is drawn.
		if (!data.IsValid() || data.Data.Values.SelectMany(x => x).Max() <= 0) 
			return false;

		SKBitmap bitmap = new SKBitmap(new SKImageInfo(parameters.TotalWidth, parameters.TotalHeight));
		using (SKCanvas canvas = new SKCanvas(bitmap))
		{
			canvas.Clear(SKColors.White);
			float padding = 2;
			var graphSection = new SKRect(padding, padding, parameters.TotalWidth - padding, parameters.TotalHeight - padding);
			DrawGraph(canvas, graphSection, data);
		}

		bitmap.SaveSKBitmapAsPNG(filePath);

		return true;
	}

	private void DrawGraph(SKCanvas canvas, SKRect graphSection, BoxPlotZoneChartData data)
	{
		// Paint for drawing text
		SKPaint textPaint = TextPaint();

		// Paint for drawing graph axis lines
		SKPaint graphPaint = GraphPaint();

		// Paint for drawing graph circles
		SKPaint circlePaint = GraphPaint();

		// Find min and max values of all data
		double minValue = data.Data.Where(kvp => kvp.Value.Count > 0).Min(kvp => kvp.Value.Min());
		// This spans every zone, so all box plots share one y scale.
		double maxValue = data.Data.Where(kvp => kvp.Value.Count > 0).Max(kvp => kvp.Value.Max());

		// Determine a reasonable range for the y-axis
		double interval = GetYAxisInterval(maxValue);

		// Round min and max values to determine the y-axis range
		minValue = Math.Floor(minValue / interval) * interval;
		// Min and max are snapped outward to whole intervals. Example: an interval of 10 with data
		// from 23 to 87 gives an axis from 20 to 90.
		maxValue = Math.Ceiling(maxValue / interval) * interval;
		if (maxValue <= minValue)
			maxValue = minValue + interval;

		float graphTop = 100; // total height of the title and subtitle section
		float xAxisLabelHeight = 50; // total height of the section taken by the evenly spaced rotated zone labels
		float yAxisLabelWidth = 50 + textPaint.MeasureText(maxValue.ToString(CultureInfo.InvariantCulture)); // total height of the section taken by the y-axis labels
		float yAxisTitleSectionWidth = 25; // total height of the section taken by the y-axis title

		float graphDrawingTop = graphSection.Top + graphTop;
		float graphDrawingBottom = graphSection.Bottom - xAxisLabelHeight;
		float graphDrawingLeft = graphSection.Left + yAxisLabelWidth;
		float graphDrawingRight = graphSection.Right;
		float graphWidth = graphSection.Width - yAxisLabelWidth;
		float graphHeight = graphDrawingBottom - graphDrawingTop;

		// Title and subtitle section section
		canvas.DrawTitleSection(new SKRect(graphDrawingLeft, 0, graphDrawingRight, graphTop), data.Title, data.SubTitle);

		// Draw y-axis title section 
		canvas.DrawRotatedText(yAxisTitleSectionWidth, (graphDrawingBottom - graphDrawingTop) / 2 + textPaint.MeasureText(data.YAxisTitle), data.YAxisTitle, -90, textPaint);

		// Draw the graph axis lines
		canvas.DrawLine(graphDrawingLeft, graphDrawingBottom, graphDrawingLeft, graphDrawingTop, graphPaint);

		// Determine y-axis positions
		float yAxisLabelCount = (float)((maxValue - minValue) / interval);
		// The axis range spans at least one interval, so this is never zero.
		float yAxisInterval = (graphDrawingBottom - graphDrawingTop) / yAxisLabelCount;

		float yLabelLeft = graphDrawingLeft - yAxisTitleSectionWidth;
		// Draw y-axis scale
		for (int i = 0; i <= yAxisLabelCount; i++)
		{
			float y = graphDrawingBottom - (i * yAxisInterval);
			canvas.DrawText((minValue + (i * interval)).ToString(CultureInfo.InvariantCulture),  yLabelLeft, y + textPaint.TextSize / 2, textPaint);
		}

		float x = graphDrawingLeft;
		// Count + 1 slots leave a blank interval after the last zone, so the final box does not
		// touch the right edge.
		float xAxisInterval = graphWidth / (data.Data.Count + 1);

		// Determine box plot dimensions
		float boxWidth = 0.25f;
		SKPaint boxPaint = GraphPaint(SKColors.LightGray, boxWidth);

		foreach (var kvp in data.Data)
		{
			x += xAxisInterval;
			canvas.DrawText(kvp.Key, x, graphDrawingBottom + yAxisTitleSectionWidth, textPaint); // Zone Label
			List<double> values = kvp.Value;

			QuartileData quartileData = GetQuartiles(values);
			circlePaint.SetPaintColor(GetZoneColor(kvp.Key));

			// Plot dots
			foreach (double value in values)
			{
				// Each value is mapped linearly from the rounded range onto the plot height,
				// growing upward from the bottom.
				float y = graphDrawingBottom - (float)((value - minValue) / (maxValue - minValue) * graphHeight);
				canvas.DrawCircle(x, y, 5, circlePaint);

				// These depend only on the zone, not on the dot, so the box is redrawn identically
				// once per value; repeated drawing stacks the translucent fills.
				float firstQuartileY = GetQuartilePosition(graphDrawingBottom, quartileData.FirstQuartile, minValue, maxValue, graphHeight);
				float medianY = GetQuartilePosition(graphDrawingBottom, quartileData.Median, minValue, maxValue, graphHeight);
				float thirdQuartileY = GetQuartilePosition(graphDrawingBottom, quartileData.ThirdQuartile, minValue, maxValue, graphHeight);
				float lowerWhiskerY = GetQuartilePosition(graphDrawingBottom, quartileData.LowerWhisker, minValue, maxValue, graphHeight);
				float upperWhiskerY = GetQuartilePosition(graphDrawingBottom, quartileData.UpperWhisker, minValue, maxValue, graphHeight);

				// The box spans a quarter interval to each side of x, inset by the stroke width.
				float boxLeft = x + boxWidth - xAxisInterval / 4;
				float boxRight = x - boxWidth + xAxisInterval / 4;

				// Interquartile Range
				SKRect iqrUpperRect = new SKRect(boxLeft, medianY - boxWidth, boxRight, firstQuartileY + boxWidth);
				canvas.DrawRect(iqrUpperRect, boxPaint.SetPaintColor(SKColors.LightGray.WithAlpha(50)));
				SKRect iqrLowerRect = new SKRect(boxLeft, thirdQuartileY - boxWidth, boxRight, medianY + boxWidth);
				canvas.DrawRect(iqrLowerRect, boxPaint.SetPaintColor(SKColors.LightGray.WithAlpha(10)));

				// Draw box plot components
				boxPaint.SetPaintColor(SKColors.Black);
				canvas.DrawLine(boxLeft, firstQuartileY, boxRight, firstQuartileY, boxPaint); // Q1
				canvas.DrawLine(boxLeft, thirdQuartileY, boxRight, thirdQuartileY, boxPaint); // Q3
				canvas.DrawLine(boxLeft, lowerWhiskerY, boxRight, lowerWhiskerY, boxPaint); // Min
				canvas.DrawLine(x, lowerWhiskerY, x, firstQuartileY, boxPaint); // Middle Line
				canvas.DrawLine(boxLeft, upperWhiskerY, boxRight, upperWhiskerY, boxPaint); // Max
				canvas.DrawLine(x, thirdQuartileY, x, upperWhiskerY, boxPaint); // Middle Line
			}
		}

		// Draw the x-axis line (min y axis)
		canvas.DrawLine(graphDrawingLeft, graphDrawingBottom, graphDrawingRight, graphDrawingBottom, graphPaint); // x-axis line
	}

	private static SKColor GetZoneColor(string zone)
	{
		// Zone keys that are not integers fall back to zone 1. Numeric zones are one-based, while
		// the palette index is zero-based.
		if (!int.TryParse(zone, out var zoneId)) zoneId = 1;
		return SkiaSharpExtensions.GetZoneColor(zoneId - 1);
	}

	private static float GetQuartilePosition(float graphBottm, double quartile, double minValue, double maxValue, float graphHeight)
	{
		return graphBottm - (float)((quartile - minValue) / (maxValue - minValue) * graphHeight);
	}

	private QuartileData GetQuartiles(List<double> data)
	{
		double q1 = data.LowerQuartile();
		double q2 = data.Median();
		double q3 = data.UpperQuartile();

		double iqr = q3 - q1; // Interquartile Range
		// Tukey whiskers reach the furthest data point within 1.5 IQR of the box. Example: Q1 10,
		// Q3 20 give limits of -5 and 35, each clamped to the data's actual min and max.
		double min = Math.Max(data.Minimum(), q1 - 1.5 * iqr);
		double max = Math.Min(data.Maximum(), q3 + 1.5 * iqr);

		return new QuartileData(q1, q2, q3, min, max);
	}
}

public class BoxPlotZoneChartParameters(int totalWidth, int totalHeight)
{
	public static BoxPlotZoneChartParameters Default => new BoxPlotZoneChartParameters(1000, 1000);
	public int TotalWidth { get; set; } = totalWidth;
	public int TotalHeight { get; set; } = totalHeight;
}

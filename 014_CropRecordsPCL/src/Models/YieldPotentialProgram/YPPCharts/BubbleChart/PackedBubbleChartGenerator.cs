/*
 * Turns named values into circles whose area grows with the value, packs them without overlap, and
 * writes them to a PNG. GetPlacedBubbleItems sizes each bubble and spirals outward from a centre
 * to find a free spot for it. GetGraphBounds measures the box around the placed circles,
 * SetAdjustedBubbleItemPositions shifts them into that box below a header, and DrawGraph paints
 * circles and labels. Radius and Position are written onto the BubbleItem instances taken from the
 * input data.
 */
using SkiaSharp;
using CropRecordsPCL.Helper;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using static CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.Extensions.GraphExtensions;
using static CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.Extensions.SkiaSharpExtensions;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.BubbleChart;

[SRDISingleton]
public class PackedBubbleChartGenerator
{
	/// <summary>
	/// Each entry pairs a fill colour with a readable text colour. Bubbles take entries by
	/// placement index, wrapping around after the last one.
	/// </summary>
	private static PackedBubbleChartColor[] _bubbleColors =
	[
		new(new SKColor(0xEA, 0x57, 0x25), SKColors.White), // Orange
        new(new SKColor(0xFB, 0xBE, 0x1F), SKColors.Black), // Yellow
        new(new SKColor(0x5A, 0xA9, 0x46), SKColors.Black), // Green
        new(new SKColor(0xF6, 0x8D, 0x23), SKColors.Black), // Light Orange
        new(new SKColor(0x9E, 0xBA, 0x3E), SKColors.Black), // Light Green
        new(new SKColor(0xB6, 0xB8, 0xBA), SKColors.Black)  // Gray
	];

	/// <summary>
	/// Used instead of the general palette when UseZoneColors is set, which the default parameters
	/// do.
	/// </summary>
	private static PackedBubbleChartColor[] _bubbleZoneColors =
	[
		new(new SKColor(0xFF, 0x33, 0x00), SKColors.White), // Dark Orange
        new(new SKColor(0xFF, 0x66, 0x00), SKColors.White), // Medium Orange
        new(new SKColor(0xFF, 0x99, 0x33), SKColors.Black), // Red Orange
        new(new SKColor(0xFF, 0xCC, 0x00), SKColors.Black), // Yellow Orange
        new(new SKColor(0xFF, 0xFF, 0x00), SKColors.Black), // Yellow
        new(new SKColor(0xA8, 0xF0, 0x06), SKColors.Black), // Yellow Green
        new(new SKColor(0x60, 0xC8, 0x44), SKColors.Black), // LightGreen
        new(new SKColor(0x32, 0xB6, 0x28), SKColors.Black), // Medium Green
        new(new SKColor(0x00, 0x9A, 0x00), SKColors.White), // Dark Green
        new(new SKColor(0x00, 0x80, 0x00), SKColors.White)  // Darkest Green        
	];

	public bool DrawChart(string filePath, PackedBubbleChartData data)
	{
		return DrawChart(filePath, data, PackedBubbleChartParameters.Default);
	}

	/// <summary>
	/// Returns false without writing a file when the data is invalid or every value is zero;
	/// otherwise the PNG is written and true is returned.
	/// </summary>
	public bool DrawChart(string filePath, PackedBubbleChartData data, PackedBubbleChartParameters parameters)
	{
		if (!data.IsValid())
			return false;

		// Zero-value items are skipped, so this list is empty when every value is zero.
		List<BubbleItem> placedBubbles = GetPlacedBubbleItems(data, parameters);
		if (placedBubbles.Count == 0)
			return false;

		float headerHeight = 50;

		PackedBubbleChartGraphBounds graphBounds = GetGraphBounds(placedBubbles);

		List<BubbleItem> adjustedBubbles = SetAdjustedBubbleItemPositions(placedBubbles, graphBounds, headerHeight);

		// The image is sized to the packed bubbles plus the header, not to TotalWidth/TotalHeight.
		// The casts drop fractional pixels.
		SKBitmap bitmap = new SKBitmap(new SKImageInfo((int)graphBounds.Width, (int)(graphBounds.Height + headerHeight)));
		using (SKCanvas canvas = new SKCanvas(bitmap))
		{
			canvas.Clear(SKColors.White);
			canvas.DrawTitleSection(new SKRect(0, 0, graphBounds.Width, headerHeight), data.Title);
			DrawGraph(canvas, adjustedBubbles, parameters.UseZoneColors);
		}

		bitmap.SaveSKBitmapAsPNG(filePath);

		return true;
	}

	private void DrawGraph(SKCanvas canvas, List<BubbleItem> placedBubbles, bool useZoneColors)
	{
		// Paint for drawing graph axis lines
		SKPaint graphPaint = GraphPaint();

		// Paint for drawing text
		SKPaint textPaint = new SKPaint
		{
			IsAntialias = true,
			TextAlign = SKTextAlign.Center,
			TextSize = 20,
			Color = SKColors.Black,
			Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Normal, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright)
		};

		for (int i = 0; i < placedBubbles.Count; i++)
		{
			BubbleItem bubble = placedBubbles[i];
			// Index i follows the sorted placement order, so colours are assigned in name order.
			PackedBubbleChartColor color = useZoneColors
				? _bubbleZoneColors[i % _bubbleZoneColors.Length]
				: _bubbleColors[i % _bubbleColors.Length];

			canvas.DrawCircle(bubble.Position, (float)bubble.Radius, graphPaint.SetPaintColor(color.Circle));

			// measuring and drawing text

			SKPoint center = bubble.Position;
			// Names wrap at 1.5 × radius, and the line count is estimated as ceil(text width /
			// maxWidth). For example, a 300 px name in a radius-100 bubble gives maxWidth 150 and
			// 2 lines.
			double maxWidth = bubble.Radius * 1.5f;
			float linesThatFitInWidth = (float)Math.Ceiling(textPaint.MeasureText(bubble.Name) / maxWidth);

			float nameTextHeight = textPaint.FontSpacing * linesThatFitInWidth;
			// Centres the block of name lines vertically on the bubble. The value is then drawn
			// one line below the last name line.
			float nameTopPositionY = center.Y + textPaint.FontSpacing / 2 - (nameTextHeight / 2);

			canvas.DrawWrappedText((float)maxWidth, center.X, nameTopPositionY, bubble.Name, textPaint.SetPaintColor(color.Text));
			canvas.DrawText(bubble.Value.ToString(CultureInfo.InvariantCulture), center.X, nameTopPositionY + nameTextHeight, textPaint.SetPaintColor(color.Text));
		}
	}

	private List<BubbleItem> GetPlacedBubbleItems(PackedBubbleChartData data, PackedBubbleChartParameters parameters)
	{
		SKRect bounds = new(0, 0, parameters.TotalWidth, parameters.TotalHeight);

		// Picks a base radius so that a value of 1 gets the bounding circle's area divided by the
		// sum of all values. For 1000×1000 with values summing to 10, that is area ≈ 785398, then
		// ÷10 ÷π = 25000, giving a base radius of ≈158.1.
		var boundsSize = Math.Max(bounds.Width, bounds.Height);
		var boundsRadius = boundsSize / 2;
		var boundsCircleArea = Math.PI * Math.Pow(boundsRadius, 2);
		var valueMultipliersSum = data.Data.Sum(x => x.Value);
		var baseCircleRadius = Math.Sqrt(boundsCircleArea / valueMultipliersSum / Math.PI);
		// Receives the full item count, including zero-value items that are never placed.
		SKPoint center = AdjustGraphCenter(bounds, data.Data.Count);

		List<BubbleItem> placedBubbles = [];

		// Sorting by name fixes placement order, so the alphanumerically first non-zero item lands
		// at the centre.
		foreach (BubbleItem bubble in data.Data.OrderByAlphaNumeric(x => x.Name).ToList())
		{
			if (bubble.Value == 0) continue;

			// Radius grows with the square root of the value, so area is proportional to value.
			// The 0.75 factor makes the total bubble area 0.5625 of the bounding circle; with base
			// radius 158.1, a value of 4 gets ≈237.2.
			bubble.Radius = baseCircleRadius * Math.Sqrt(bubble.Value) * 0.75f;
			bubble.Position = FindNonOverlappingPosition(center, bubble.Radius, boundsSize, placedBubbles);
			placedBubbles.Add(bubble);
		}

		return placedBubbles;
	}

	private List<BubbleItem> SetAdjustedBubbleItemPositions(List<BubbleItem> placedBubbleItems, PackedBubbleChartGraphBounds graphBounds, float headerHeight)
	{
		foreach (var placedBubbleItem in placedBubbleItems)
		{
			// Subtracting Left and Top moves the leftmost and topmost bubble edges to 0, and
			// headerHeight then pushes everything below the title. The same list is mutated and
			// returned.
			placedBubbleItem.Position = new SKPoint(placedBubbleItem.Position.X - graphBounds.Left, placedBubbleItem.Position.Y - graphBounds.Top + headerHeight);
		}
		return placedBubbleItems;
	}

	private static PackedBubbleChartGraphBounds GetGraphBounds(List<BubbleItem> placedBubbleItems)
	{
		// This throws on an empty list; DrawChart returns early when every value is zero.
		var graphTop = (float)placedBubbleItems.Min(x => x.Position.Y - x.Radius);
		var graphBottom = (float)placedBubbleItems.Max(x => x.Position.Y + x.Radius);
		var graphLeft = (float)placedBubbleItems.Min(x => x.Position.X - x.Radius);
		var graphRight = (float)placedBubbleItems.Max(x => x.Position.X + x.Radius);

		// Argument order is top, left, width, height.
		return new(graphTop, graphLeft, graphRight - graphLeft, graphBottom - graphTop);
	}

	private static SKPoint AdjustGraphCenter(SKRect graphSection, int dataCount)
	{
		// For a 1000×1000 section with 2 to 4 items this gives (375, 375) instead of (500, 500).
		return dataCount is 2 or 3 or 4
			? new SKPoint(graphSection.MidX * 0.75f, graphSection.MidY * 0.75f) // move the center closer to the center when a small amount of bubbles are present to keep the bubbles generally closer together and more visually appealing
            : new SKPoint(graphSection.MidX, graphSection.MidY);
	}

	/// <summary>
	/// Walks a spiral: 0.1 rad steps around each ring, with the ring growing 0.5 px after every
	/// full turn. Returns the first point whose distance to each placed bubble is at least the sum
	/// of the radii, so touching is allowed. With nothing placed yet, the first bubble sits at the
	/// centre.
	/// </summary>
	private static SKPoint FindNonOverlappingPosition(SKPoint center, double radius, double maxDistance, List<BubbleItem> placedBubbles)
	{
		double angle = 0;
		double increment = 0.5;
		double currentDist = 0;

		while (currentDist <= maxDistance)
		{
			SKPoint newPos = new(
				(float)(center.X + currentDist * Math.Cos(angle)),
				(float)(center.Y + currentDist * Math.Sin(angle))
			);

			if (!placedBubbles.Any(b => Math.Sqrt(Math.Pow(b.Position.X - newPos.X, 2) + Math.Pow(b.Position.Y - newPos.Y, 2)) < (b.Radius + radius)))
			{
				return newPos;
			}

			angle += 0.1;
			// Only the leftover fraction of angle is kept, so each ring starts at a slightly
			// different angle (about 0.017 rad after the first turn).
			if (angle >= Math.PI * 2)
			{
				angle -= Math.PI * 2;
				currentDist += increment;
			}
		}

		// Reached when no free spot lies within maxDistance, and the bubble is then placed on top
		// of the centre.
		return center;
	}
}

public readonly struct PackedBubbleChartGraphBounds(float top, float left, float width, float height)
{
	public readonly float Top = top;
	public readonly float Left = left;
	public readonly float Width = width;
	public readonly float Height = height;
}

public readonly struct PackedBubbleChartColor(SKColor circle, SKColor text)
{
	public readonly SKColor Circle = circle;
	public readonly SKColor Text = text;
}

public class PackedBubbleChartParameters(int totalWidth, int totalHeight, bool useZoneColors)
{
	/// <summary>
	/// 1000×1000 bounds with the zone palette. The init-only properties can be overridden with an
	/// object initializer.
	/// </summary>
	public static PackedBubbleChartParameters Default => new PackedBubbleChartParameters(1000, 1000, true);

	public int TotalWidth { get; init; } = totalWidth;
	public int TotalHeight { get; init; } = totalHeight;
	public bool UseZoneColors { get; init; } = useZoneColors;
}

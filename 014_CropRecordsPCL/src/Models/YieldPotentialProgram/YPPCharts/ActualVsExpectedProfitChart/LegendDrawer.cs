using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ActualVsExpectedProfitChart;
public static class LegendDrawer
{
    /// <summary>
    /// Draws two swatch-and-label pairs, actual on the left and expected on the right. All x
    /// positions are fractions of rect.Width, so the layout assumes rect.Left is 0.
    /// </summary>
    public static void DrawLegend(SKCanvas canvas, string units, SKRect rect)
    {
        // draw the profit label on the left side of the legend
        SKPoint labelPoint = new SKPoint(rect.Width*.25f, rect.Top + 20);
        canvas.DrawText("Profit", labelPoint, ChartPaints.LegendPaint);

        // draw the colored cells to show what color is used for each data series
        var swatchesVerscticalCenter = (rect.Top + rect.Bottom) / 2;
        float colorChipHeight = 10;
        SKRect blackSwatchRect = new SKRect(
            rect.Width * .1f,
            swatchesVerscticalCenter - colorChipHeight / 2,
            rect.Width * .15f,
            swatchesVerscticalCenter + colorChipHeight / 2);        
        // The swatch is drawn with the stroke paint, so it shows as an outline with a 10 px stroke
        // rather than a filled rectangle.
        canvas.DrawRect(blackSwatchRect, ChartPaints.ActualProfitLinePaint);

        // draw the expected profit label on the right side of the legend
        SKPoint expectedLabelPoint = new SKPoint(rect.Width*.72f, rect.Top + 20);
        canvas.DrawText("Expected Profit", expectedLabelPoint, ChartPaints.LegendPaint);

        SKRect greenSwatchRect = new SKRect(
            rect.Width * .5f,
            swatchesVerscticalCenter - colorChipHeight / 2,
            rect.Width * .55f,
            swatchesVerscticalCenter + colorChipHeight / 2);
        canvas.DrawRect(greenSwatchRect, ChartPaints.ExpectedProfitLinePaint);
    }
}

/*
 * Renders a fixed 700×400 PNG of yield percent of average by zone. The image has a title band at
 * the top, a 60-pixel legend listing each year and crop at the bottom, and the main chart in
 * between. With an empty list it returns false and writes no file.
 */
using CropRecordsPCL.Helper;
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldPercentOfAverageByZoneChart;

[SRDISingleton]
public class YieldPercentOfAverageByZoneChartGenerator
{
    public bool DrawChart(List<YieldPercentageOfAverageByZoneChartYear> cropYears, string filePath)
    {
        if (cropYears.Count == 0)
        {
            return false;
        }

        // Hardcoded screen size defaults
        int width = 700;
        int height = 400;

        var bitmap = new SKBitmap((new SKImageInfo(width, height)));
        using SKCanvas canvas = new(bitmap);
        canvas.Clear(SKColors.White);
        TitleDrawer.DrawTitleLabel(canvas, width);

        // Legend section
        SKRect legendSection = new(0, height - 60, width, height);
        List<string> legend = cropYears.Select(t => t.YearAndCrop).ToList();
        LegendDrawer.DrawLegend(canvas, legend, legendSection);

        // Graph section
        SKRect graphSection = new(0, 50, width, height - 60);
        MainChartDrawer.DrawMainChart(canvas, graphSection, cropYears);


        Bitmap_Helper.SaveSKBitmapAsPNG(bitmap, filePath, 100);
        return true;
    }
}

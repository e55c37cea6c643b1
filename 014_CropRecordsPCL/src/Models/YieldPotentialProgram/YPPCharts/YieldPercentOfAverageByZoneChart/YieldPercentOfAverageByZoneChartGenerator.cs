/*
 * Renders the zone percent-of-average chart for several crop years to a PNG file. It returns false
 * unless every year has exactly ten zone values. Otherwise it draws on a white 700 by 400 bitmap:
 * the title at the top, the legend in the bottom 60 pixels and the plot between them. It saves the
 * bitmap only after the canvas has been disposed.
 */
using System.Diagnostics.CodeAnalysis;
using CropRecordsPCL.Helper;
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldPercentOfAverageByZoneChart
{
    [SRDISingleton]
    public class YieldPercentOfAverageByZoneChartGenerator
    {
        [SuppressMessage("ReSharper.DPA", "DPA0001: Memory allocation issues")]
        public bool DrawChart(List<YieldPercentageOfAverageByZoneChartYear> cropYears, string filePath)
        {

            // This returns false before any drawing or file write; an empty list passes the check.
            foreach (var cropYear in cropYears)
            {
                if (cropYear.YieldPercentOfAverageByZone.Count != 10)
                {
                    return false;
                }
            }

            var info = new SKImageInfo(ChartParameters.TotalChartWidth, ChartParameters.TotalChartHeight);
            using var bitmap = new SKBitmap(info);
            using (var canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(SKColors.White);

                TitleDrawer.DrawTitleLabel(canvas, ChartParameters.TotalChartWidth);

                var legendRect = new SKRect(0, ChartParameters.TotalChartHeight - ChartParameters.LegendSectionHeight, 
                    ChartParameters.TotalChartWidth, ChartParameters.TotalChartHeight);
                
                // Legend labels come from YearAndCrop in list order, so legend cell i and bar
                // series i get the same color.
                var yearColors = new List<string>();
                foreach (var cropYear in cropYears)
                {
                    yearColors.Add(cropYear.YearAndCrop);
                }
                LegendDrawer.DrawLegend(canvas, yearColors , legendRect);

                // The plot spans y 50 to 340, between the title band and the legend band.
                var mainChartRect = new SKRect(0, ChartParameters.TitleSectionHeight, ChartParameters.TotalChartWidth, ChartParameters.TotalChartHeight - ChartParameters.LegendSectionHeight);
                MainChartDrawer.DrawMainChart(canvas, mainChartRect, cropYears);
            }
            
            // Saving after the canvas block ends means all drawing is done. The value 100 is
            // passed straight to the helper.
            Bitmap_Helper.SaveSKBitmapAsPNG(bitmap, filePath, 100);
            return true;
        }
    }
}

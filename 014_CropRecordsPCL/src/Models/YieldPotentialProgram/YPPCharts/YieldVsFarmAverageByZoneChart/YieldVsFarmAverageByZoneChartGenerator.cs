/*
 * Renders one field's zone yields against the farm average to a PNG file. Both lists must hold
 * exactly ten values, or it returns false without drawing. Otherwise it draws the title, a
 * 30-pixel legend at the bottom and the plot between them on a white 700 by 400 bitmap, then saves
 * the bitmap after the canvas is disposed.
 */
using System.Diagnostics.CodeAnalysis;
using CropRecordsPCL.Helper;
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldVsFarmAverageByZoneChart
{
    public class YieldVsFarmAverageByZoneChartGenerator
    {
        [SuppressMessage("ReSharper.DPA", "DPA0001: Memory allocation issues")]
        public bool DrawChart(List<double> farmAverageYields, List<double> actualYields, string units, string filePath)
        {
            if (farmAverageYields.Count != 10)
            {
                return false;
            }

            if (actualYields.Count != 10)
            {
                return false;
            }

            var info = new SKImageInfo(ChartParameters.TotalChartWidth, ChartParameters.TotalChartHeight);
            using var bitmap = new SKBitmap(info);
            using (var canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(SKColors.White);

                TitleDrawer.DrawTitleLabel(canvas, ChartParameters.TotalChartWidth);

                var legendRect = new SKRect(0, ChartParameters.TotalChartHeight - ChartParameters.LegendSectionHeight, 
                    ChartParameters.TotalChartWidth, ChartParameters.TotalChartHeight);
                // The units string appears only in the legend text; the y-axis labels are plain
                // numbers.
                LegendDrawer.DrawLegend(canvas, units, legendRect);

                var mainChartRect = new SKRect(0, ChartParameters.TitleSectionHeight, ChartParameters.TotalChartWidth, ChartParameters.TotalChartHeight - ChartParameters.LegendSectionHeight);
                // The plot spans y 50 to 370, between the title band and the legend band.
                MainChartDrawer.DrawMainChart(canvas, mainChartRect, farmAverageYields, actualYields);
            }
            
            Bitmap_Helper.SaveSKBitmapAsPNG(bitmap, filePath, 100);
            return true;
        }
    }
}

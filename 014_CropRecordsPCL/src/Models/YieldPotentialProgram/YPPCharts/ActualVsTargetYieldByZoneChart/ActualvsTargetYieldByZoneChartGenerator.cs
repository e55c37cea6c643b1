/*
 * Draws the fixed 500 by 400 actual-versus-target yield chart for exactly ten zones and saves it
 * as a PNG. The canvas is split top to bottom into a 50 pixel title band drawn by TitleDrawer, a
 * main area drawn by MainChartDrawer, and a 30 pixel legend band drawn by LegendDrawer.
 */
using CropRecordsPCL.Helper;
using SkiaSharp;
using System.Collections.Generic;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ActualVsTargetYieldByZoneChart
{
    public class ActualvsTargetYieldByZoneChartGenerator
    {
        public bool DrawChart(
              List<double> targetYields
            , List<double> actualYields
            , string units
            , string filePath
        )
        {
            // Both lists must hold exactly ten values, one per zone, because MainChartDrawer
            // indexes zones 1 to 10 directly. Otherwise false is returned and no file is written.
            if (targetYields.Count != 10)
            {
                return false;
            }
            if (actualYields.Count != 10)
            {
                return false;
            }

            const int bitMapWidth = ChartParameters.TotalChartWidth;
            const int concreteHeight = ChartParameters.TotalChartHeight;

            // creates the bitmap
            SKImageInfo imageInfo = new SKImageInfo(bitMapWidth, concreteHeight);
            SKBitmap bitmap = new SKBitmap(imageInfo);
            using (SKCanvas canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(SKColors.White);

                TitleDrawer.DrawTitleLabel(canvas, bitMapWidth);

                SKRect legendSectionRect = new SKRect(
                    0, 
                    ChartParameters.TotalChartHeight - ChartParameters.LegendSectionHeight, 
                    ChartParameters.TotalChartWidth, 
                    ChartParameters.TotalChartHeight);
                LegendDrawer.DrawLegend(
                      canvas
                    , units
                    , legendSectionRect
                );

                // With the constants this rectangle runs from 0,50 to 500,370. MainChartDrawer
                // places x positions from 0, so the rectangle must start at the left edge.
                SKRect mainChartRect = new SKRect(
                    0,
                    ChartParameters.TitleSectionHeight,
                    ChartParameters.TotalChartWidth,
                    ChartParameters.TotalChartHeight - ChartParameters.LegendSectionHeight);
                MainChartDrawer.DrawMainChart(
                      canvas
                    , mainChartRect
                    , targetYields
                    , actualYields
                );
            }

            Bitmap_Helper.SaveSKBitmapAsPNG(bitmap, filePath);

            return true;
        }
    }
}

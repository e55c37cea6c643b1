/*
 * Renders the stability versus yield chart to a PNG file. DrawChart accepts only exactly ten
 * yields and ten stabilities, one per zone, and returns false otherwise; a null list throws on the
 * Count check. It draws on a 500 by 400 white bitmap: the title at the top, the legend in the
 * bottom 30 pixels and the main plot between y 50 and 370. It then saves after the canvas block
 * closes and returns true.
 */
using CropRecordsPCL.Helper;

using SkiaSharp;
using System.Collections.Generic;
using static NetTopologySuite.Utilities.GeometricShapeFactory;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.StabilityVsYieldByZoneChart
{
    [SRDISingleton]
    public class StabilityVsYieldByZoneChartGenerator
    {


        public bool DrawChart(List<double> yields, List<double> stabilities, string units, string filePath)
        {
            if (yields.Count != 10)
            {
                return false;
            }
            if (stabilities.Count != 10)
            {
                return false;
            }

            int totalWidth = ChartParameters.TotalChartWidth;
            int totalHeight = ChartParameters.TotalChartHeight;

            SKImageInfo info = new SKImageInfo(totalWidth, totalHeight);
            SKBitmap resultBitmap = new SKBitmap(info);

            using (SKCanvas canvas = new SKCanvas(resultBitmap))
            {

                canvas.Clear(SKColors.White);

                TitleDrawer.DrawTitleLabel(canvas, totalWidth);

                SKRect legendRect = new SKRect(0, totalHeight - ChartParameters.LegendSectionHeight, totalWidth, totalHeight);

                LegendDrawer.DrawLegend(canvas, units, legendRect);


                SKRect mainRect = new SKRect(0, ChartParameters.TitleSectionHeight, totalWidth, totalHeight - ChartParameters.LegendSectionHeight);

                MainChartDrawer.DrawMainChart(canvas, mainRect, yields, stabilities);

            }

           resultBitmap.SaveSKBitmapAsPNG(filePath);

            return true;


        }



    }
}

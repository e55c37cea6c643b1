/*
 * Renders the field versus farm stability chart to a PNG file. DrawChart returns false unless both
 * series hold exactly ten values, one per zone; a null list throws on the Count check instead. It
 * draws on an 800 by 400 white bitmap: the title first, then the legend in the bottom 30 pixels,
 * then the main chart in the band between y 50 and 370. It saves the bitmap after the canvas's
 * using block ends and returns true.
 */
using CropRecordsPCL.Helper;

using SkiaSharp;
using System.Collections.Generic;
using static NetTopologySuite.Utilities.GeometricShapeFactory;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.FieldVsFarmStabilityByZoneChart
{
    [SRDISingleton]
    public class FieldVsFarmStabilityByZoneChartGenerator
    {

        public bool DrawChart(List<double> fieldStabilities, List<double> averageFarmStabilities, string units, string filePath)
        {
            if (fieldStabilities.Count != 10)
            {
                return false;
            }
            if (averageFarmStabilities.Count != 10)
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

                MainChartDrawer.DrawMainChart(canvas, mainRect, fieldStabilities, averageFarmStabilities);


            }

            resultBitmap.SaveSKBitmapAsPNG(filePath);

            return true;


        }

    }
}

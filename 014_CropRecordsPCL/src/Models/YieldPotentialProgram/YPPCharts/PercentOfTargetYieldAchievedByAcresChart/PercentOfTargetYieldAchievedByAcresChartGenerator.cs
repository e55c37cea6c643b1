/*
 * Renders the percent of target yield by acres chart to a PNG. DrawChart returns false for null
 * stats. Otherwise it fills a 500 by 500 white bitmap with the title, the rows between y 45 and
 * 470, and the acre scale in the bottom 30 pixels. One maxAcresY feeds both the bars and the
 * scale, so bar lengths match the ticks.
 */
using System;
using System.Linq;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using CropRecordsPCL.Helper;
using SkiaSharp;
using static System.Net.Mime.MediaTypeNames;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.PercentOfTargetYieldAchievedByAcresChart
{
    public class PercentOfTargetYieldAchievedByAcresChartGenerator
    {
        public bool DrawChart(TargetYieldAchievedGridAcresStats acresStats, string filePath)
        {
            if (acresStats == null)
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






                SKRect mainRect = new SKRect(0, ChartParameters.TitleSectionHeight, totalWidth,
                    totalHeight - ChartParameters.BottomLabelsSectionHeight);

                double maxAcresY = GetMaxAcresY(acresStats);





                MainChartDrawer.DrawMainChart(canvas, mainRect, acresStats, maxAcresY);







                SKRect labelsRect = new SKRect(0, totalHeight - ChartParameters.BottomLabelsSectionHeight, totalWidth,
                    totalHeight);

                BottomLabelsSection.Draw(canvas, labelsRect, maxAcresY);






            }


            resultBitmap.SaveSKBitmapAsPNG(filePath);
            return true;


        }

        private static double GetMaxAcresY(TargetYieldAchievedGridAcresStats acresStats)
        {
            // Takes the larger of the biggest range and the no-data acres and passes it through
            // RoundUpToNearest10; LINQ Max throws if Ranges is empty.
            double maxAcresY= Math.Max(acresStats.Ranges.Max(t => t.Acres), acresStats.AcresWithNoYieldData).RoundUpToNearest10();
            // The floor of 10 keeps the scale at least 10, so the bar length division in
            // MainChartDrawer never divides by zero.
            return Math.Max(maxAcresY, 10);
        }
    }
}

/*
 * Draws the body of the acres chart: four vertical grid lines, then ten rows, each with a range
 * label, a bar and the acre figure. A bar's length is its acres as a fraction of maxAcresY. The
 * top row holds acres with no yield data, and the nine rows below show the stats ranges from
 * highest index to lowest. Grid lines are drawn first so the bars paint over them.
 */
using System;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.PercentOfTargetYieldAchievedByAcresChart
{
    public static class MainChartDrawer
    {
        static public void DrawMainChart(SKCanvas canvas, SKRect rect, TargetYieldAchievedGridAcresStats acresStats, double maxAcresY)
        {
             
            DrawChartGridLines(canvas, rect);

            float y = rect.Top;
            float height = rect.Height / 10;
            // x runs from -1 to 8, giving ten rows; -1 is the no-data row and 0 to 8 index Ranges
            // in reverse, so Ranges must hold at least nine entries.
            for (int x = -1; x <= 8; x++)
            {
                // Rows start at x 0, not at rect.Left, and are rect.Height / 10 tall; with the
                // 425-pixel main area the first row spans y 45 to 87.5.
                SKRect rowRect = new SKRect(0, y, rect.Right, y + height);
                y += height;

                if (x == -1)
                {
                    DrawMainChartSection(canvas, rowRect, "No Data", acresStats.AcresWithNoYieldData, maxAcresY);
                    continue;
                }

                // x 0 reads Ranges[8] and x 8 reads Ranges[0], so the highest-index range sits at
                // the top.
                TargetYieldAchievedGridAcresStatsRange range = acresStats.Ranges[8 - x];

                //note that these lables show the range of YA values are the left side so it leaves some space for the graph
                string label = $"{range.MinValue:0}-{range.MaxValue:0}";
                // The end rows are open-ended: the bottom row shows only its maximum and the top
                // row only its minimum.
                if (x==8)
                {

                    label = $" < {range.MaxValue:0}";
                }
                if (x == 0)
                {
                    label = $" > {range.MinValue:0}";
                }


                double acres = range.Acres;
                DrawMainChartSection(canvas, rowRect, label, acres, maxAcresY);
            }




            
        }

        static private void DrawChartGridLines(SKCanvas canvas, SKRect rect)
        {
            float yTop = rect.Top;
            float yBottom = rect.Bottom;
            float plotLeft = rect.Left + ChartParameters.ChartPlotAreaLeft;
            float plotRight = rect.Right - ChartParameters.ChartPlotAreaRightSpacing;

            // These are the same fractions BottomLabelsSection uses, so the grid lines meet its
            // tick labels.
            float oneThirdX = plotLeft + (plotRight - plotLeft) / 3f;
            float twoThirdX = plotLeft + 2 * (plotRight - plotLeft) / 3f;


            SKPaint paint = ChartPaints.VerticalGridLinesPaint;

            SKPoint p0 = new SKPoint(plotLeft, yTop);
            SKPoint p1 = new SKPoint(plotLeft, yBottom);
            canvas.DrawLine(p0, p1, paint);

            //draw one third line
            SKPoint p2 = new SKPoint(oneThirdX, yTop);
            SKPoint p3 = new SKPoint(oneThirdX, yBottom);
            canvas.DrawLine(p2, p3, paint);

            //draw two third line
            SKPoint p4 = new SKPoint(twoThirdX, yTop);
            SKPoint p5 = new SKPoint(twoThirdX, yBottom);
            canvas.DrawLine(p4, p5, paint);

            //draw full line
            SKPoint p6 = new SKPoint(plotRight, yTop);
            SKPoint p7 = new SKPoint(plotRight, yBottom);
            canvas.DrawLine(p6, p7, paint);

        }

        static void DrawMainChartSection(SKCanvas canvas, SKRect rect, string? label, double acres, double maxAcresY)
        {
            float plotLeft = rect.Left + ChartParameters.ChartPlotAreaLeft;
            float plotMaxWidth = rect.Right - ChartParameters.ChartPlotAreaRightSpacing - plotLeft;

            // Bar length is a share of the plot width; with a width of 390, 25 acres against a
            // maxAcresY of 40 gives 0.625 and a 243.75-pixel bar.
            double percentFilled = acres / maxAcresY;
            float rectWidth =  plotMaxWidth * Convert.ToSingle(percentFilled);
            float rectY = (rect.Top + rect.Bottom) / 2;
            SKRect barRect = new SKRect(plotLeft, rectY- ChartParameters.BarChartRectangleHeight, plotLeft+rectWidth, rectY + ChartParameters.BarChartRectangleHeight);

            canvas.DrawRect(barRect, ChartPaints.BarGraphPaint);



            //draw label and acre number
            float textYTweak = 6;
            SKPaint paint = ChartPaints.ChartLabelPaint;
            SKPoint labelLocation = new SKPoint(rect.Left + 2, rectY + textYTweak);
            canvas.DrawText(label??"", labelLocation, paint);


            SKPoint labelLocation2 = new SKPoint(rect.Left + ChartParameters.ChartPlotAreaLeft + 4, rectY + textYTweak);
            // The figure is drawn 4 pixels inside the plot's left edge, over the start of the bar;
            // "0.#" keeps at most one decimal, so 12.34 prints 12.3.
            canvas.DrawText($"{acres:0.#}", labelLocation2, paint);



        }
    }
}

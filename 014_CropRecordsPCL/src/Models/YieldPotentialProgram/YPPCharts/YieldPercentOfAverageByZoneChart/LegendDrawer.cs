/*
 * Lays out up to five legend cells in a three-column, two-row grid inside the legend band, one
 * cell per series label. Each cell holds a SeriesColors swatch and the label text, and labels
 * after the fifth are not drawn.
 */
using CropRecordsPCL.Helper;
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldPercentOfAverageByZoneChart
{
    public static class LegendDrawer
    {
        public static void DrawLegend(SKCanvas canvas, List<string> seriesLabels, SKRect rect)
        {
            for (int i = 0; i < 5; i++)
            {
                if (i < seriesLabels.Count)
                {
                    var yearLabel = seriesLabels[i];
                    var seriesLegendPaint = SeriesColors.GetChartPaintForSeries(i);
                    var seriesLegendRect = GetSKRectForSingleSeriesLegend(rect, i);
                    DrawSingleSeriesCell(canvas, seriesLegendRect, yearLabel, seriesLegendPaint);
                }
            }
        }

        private static SKRect GetSKRectForSingleSeriesLegend(SKRect rect, int seriesNumber)

        {
            // Series 0 to 2 fill the top half of the band and series 3 to 4 the bottom half, and
            // each row is split into three equal boxes. Example for the 700 by 60 band at y 340 to
            // 400: series 4 gets boxIndex 1, x 233.3 to 466.7, y 370 to 400.
            var top = seriesNumber <= 2 ? rect.Top : (rect.Top + rect.Bottom)/2;
            var bottom = seriesNumber <= 2 ? (rect.Top + rect.Bottom)/2 : rect.Bottom;

            var eachBoxWidth = (rect.Right - rect.Left) / 3;

            var boxIndex = seriesNumber <= 2 ? seriesNumber : seriesNumber - 3;

            var left =  rect.Left + boxIndex * eachBoxWidth;
            var right = left + eachBoxWidth;

            return new SKRect(left, top, right, bottom);            
        }

        private static void DrawSingleSeriesCell(SKCanvas canvas, SKRect rect, string seriesLabel, SKPaint seriesLegendPaint)
        {
            // The swatch is 20 pixels wide and inset 5 pixels top and bottom. The text starts 10
            // pixels after the swatch, with its baseline 6 pixels below the cell's middle so the
            // left-aligned label sits roughly centered.
            var yearColorRect = new SKRect(rect.Left + 20, rect.Top + 5, rect.Left + 40, rect.Bottom - 5);
            canvas.DrawRect(yearColorRect, seriesLegendPaint);
            var yearLabelStart = new SKPoint(rect.Left + 50, rect.Top + rect.Height / 2 + 6);
            canvas.DrawText(seriesLabel, yearLabelStart, ChartPaints.LegendPaint);
        }
    }
}

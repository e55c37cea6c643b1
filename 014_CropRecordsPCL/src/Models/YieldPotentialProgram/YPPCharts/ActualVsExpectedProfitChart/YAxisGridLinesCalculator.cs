/*
 * Computes the y positions and labels of horizontal grid lines, using the same value-to-pixel
 * mapping as the profit bars. It adds positive lines from one step up to the axis maximum, then
 * the zero line, then negative lines down to the minimum when the minimum is below zero. The step
 * size depends on the axis spread.
 */
using SkiaSharp;
using System.Collections.Generic;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ActualVsExpectedProfitChart;
internal class YAxisGridLinesCalculator
{
    public static List<YAxisGridLine> GetYAxisHorizontalGridLines(SKRect rect, double yAxisMax, double yAxisMin = 0)
    {
        List<YAxisGridLine> yAxisGridLines = new List<YAxisGridLine>();

        float y_chartHeight = rect.Height - ChartParameters.Zone1To10LabelsSectionHeight;

        double yAxisSpread = yAxisMax - yAxisMin;
        double ySpacing = GetSpacing(yAxisSpread);


        // Positive grid lines
        double positiveOffSet = ySpacing;
        // A line exactly at the maximum is included, so the top of the axis is labelled when the
        // maximum is a multiple of the step.
        while (positiveOffSet <= yAxisMax)
        {
            float y_rowBasedOffset = (float)(rect.Top + (y_chartHeight * ((yAxisMax - positiveOffSet) / yAxisSpread)));

            yAxisGridLines.Add(new YAxisGridLine()
            {
                Y = y_rowBasedOffset,
                LabelText = $"{positiveOffSet:0.#}",
            });
            positiveOffSet += ySpacing;
        }

        // Zero line
        float y_ZeroBasedOffset = (float)(rect.Top + (y_chartHeight * (yAxisMax / yAxisSpread)));
        yAxisGridLines.Add(new YAxisGridLine()
        {
            Y = y_ZeroBasedOffset,
            LabelText = "0",
        });


        // Negative grid lines
        if (yAxisMin < 0)
        {
            double negativeOffSet = -ySpacing;
            // Negative lines stop once they pass the minimum, so none are drawn below the axis
            // bottom.
            while (negativeOffSet >= yAxisMin)
            {
                float y_rowBasedOffset = (float)(rect.Top + (y_chartHeight * ((yAxisMax - negativeOffSet) / yAxisSpread)));

                yAxisGridLines.Add(new YAxisGridLine()
                {
                    Y = y_rowBasedOffset,
                    LabelText = $"{negativeOffSet:0.#}",
                });
                negativeOffSet -= ySpacing;
            }
        }

        return yAxisGridLines;
    }

    private static double GetSpacing(double yRange)
    {
        // The thresholds are checked in ascending order, so the first range that fits wins. A
        // spread of 60 gives 10 and a spread of 400 gives 100.
        if (yRange <= 50) return 5;
        if (yRange <= 70) return 10;
        if (yRange <= 150) return 20;
        if (yRange <= 300) return 50;
        if (yRange <= 1000) return 100;
        return 200;
    }
}

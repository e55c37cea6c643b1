/*
 * Builds the left-axis gridlines. There is one line at each multiple of a spacing chosen from
 * yAxisMax, up to and including yAxisMax, each mapped to a canvas y. A final zero line is added at
 * the plot bottom.
 */
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ExpensesVsIncomeChart
{
    internal class YAxisGridLinesCalculator
    {
        public static List<YAxisGridLine> GetYAxisHorizontalGridLines(SKRect rect, double yAxisMax)
        {
            var retval = new List<YAxisGridLine>();

            var height = rect.Height - ChartParameters.Zone1To10LabelsSectionHeight;
            var bottom = rect.Bottom - ChartParameters.Zone1To10LabelsSectionHeight;

            double spacing = GetSpacing(yAxisMax);
            // yAxisMax must be positive, because it divides the y mapping. For example, 200 gives
            // a spacing of 50 and lines at 50, 100, 150 and 200, and 200 maps to rect.Top.
            for (double value = spacing; value <= yAxisMax; value += spacing)
            {
                float y = (float)(rect.Top + height * ((yAxisMax - value) / yAxisMax));
                retval.Add(new YAxisGridLine
                {
                    Y = y,
                    LabelText = value.ToString("0.#")
                });
            }

            // Zero is added separately and last, placed at the top of the zone-label strip.
            retval.Add(new YAxisGridLine
            {
                Y = bottom,
                LabelText = "0"
            });

            return retval;
        }

        private static double GetSpacing(double yAxisMax)
        {
             // Spacing grows with the axis top. For example, 120 gives a spacing of 20 (six lines)
             // and 800 gives 100 (eight lines).
             if(yAxisMax <= 50) return 5;
             if(yAxisMax <= 70) return 10;
             if(yAxisMax <= 150) return 20;
             if(yAxisMax <= 300) return 50;
             if(yAxisMax <= 1000) return 100; // Then 200
             return 200;
        }
    }
}

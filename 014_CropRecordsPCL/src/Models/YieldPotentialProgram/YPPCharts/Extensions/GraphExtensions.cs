/*
 * Holds two standalone helpers. One turns a maximum into a power-of-ten axis interval. The other
 * trims characters from a string until the string plus the ellipsis fits a width.
 */
using SkiaSharp;
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.Extensions
{
    public static class GraphExtensions
    {
        public static double GetYAxisInterval(double maxValue)
        {
            // For example, with maxValue 450: 450 / 10 = 45, log10 is about 1.65, the ceiling is
            // 2, and the interval is 100.
            var interval = Math.Pow(10, Math.Ceiling(Math.Log10(maxValue / 10)));
            return interval;
        }
        public static string TruncateLabel(double maxWidth, string field, string ellipsis = "...", SKPaint paint = null)
        {
            // A paint must be supplied, because it is used before any null check.
            if (paint.MeasureText(field) <= maxWidth)
                return field;

            var endPos = field.Length;
            while (paint.MeasureText(field.Substring(0, endPos) + ellipsis) > maxWidth)
                endPos--;

            return field.Substring(0, endPos) + ellipsis;
        }
    }
}

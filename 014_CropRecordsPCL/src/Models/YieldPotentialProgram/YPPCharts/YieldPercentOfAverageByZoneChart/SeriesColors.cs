/*
 * Maps a series index from 0 to 4 to a filled, antialiased paint with a fixed color, building a
 * new SKPaint on every call. The legend and the bars both call it with the same index, so a year's
 * swatch matches its bars.
 */
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldPercentOfAverageByZoneChart
{
    public class SeriesColors
    {
        /// <summary>
        /// Any index outside 0 to 4 returns null. Both callers in this chart loop only over 0 to 4.
        /// </summary>
        public static SKPaint? GetChartPaintForSeries(int seriesNumber)
        {
            switch (seriesNumber)
            {
                case 0:
                    return new SKPaint
                    {
                        IsAntialias = true,
                        Color = new SKColor(0xB6, 0xB8, 0xBA),
                        IsStroke = false
                    };
                case 1:
                    return new SKPaint
                    {
                        IsAntialias = true,
                        Color = new SKColor(0xEA, 0x57, 0x25),
                        IsStroke = false
                    };
                case 2:
                    return new SKPaint
                    {
                        IsAntialias = true,
                        Color = new SKColor(0xFB, 0xBE, 0x1F),
                        IsStroke = false
                    };
                case 3:
                    return new SKPaint
                    {
                        IsAntialias = true,
                        Color = new SKColor(0x9E, 0xBA, 0x3E),
                        IsStroke = false
                    };
                case 4:
                    return new SKPaint
                    {
                        IsAntialias = true,
                        Color = new SKColor(0xF6, 0x8D, 0x23),
                        IsStroke = false
                    };
            }

            return null;
        }
    }
}

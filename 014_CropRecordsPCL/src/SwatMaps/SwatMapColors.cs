using System.Collections.Generic;
using System.Linq;
using SkiaSharp;

namespace CropRecordsPCL.SwatMaps
{
    /// <summary>
    /// The standard ten zone colours of a Swat Map, from red for zone 1 to green for zone 10, as
    /// GridColorToSwatZone reads them back.
    /// </summary>
    public static class SwatMapColors
    {
        public static string[] Standard10ZoneColors()
        {
            return new[] { "#EC3400", "#F16B00", "#F7A400", "#FCE000", "#FFFF00", "#B0E300", "#6EC700", "#52B800", "#239C00", "#008000" };
        }

        public static SKColor[] Standard10ZoneSkColors()
        {
            return Standard10ZoneColors().Select(SKColor.Parse).ToArray();
        }

        /// <summary>
        /// The ten zone colours followed by white, the colour of no zone.
        /// </summary>
        public static List<SKColor> Standard10ZoneSkColorsPlusWhite()
        {
            var colors = Standard10ZoneSkColors().ToList();
            colors.Add(SKColors.White);
            return colors;
        }
    }
}

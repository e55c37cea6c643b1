/*
 * Holds a second ten-color palette as hex strings, as SKColor values and as a parsed list with
 * white appended, in the same shape as TalreVanColors.
 */
using CropRecordsPCL.Helper;
using SkiaSharp;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.TalreVans
{
    public static class TalreVanImageryColors
    {
        public const int StandardZoneCount = 10;


        public static string[] Standard10ZoneColors()
        {
            return new string[]
                {
                    "#151973", "#2E319B", "#6B68F3", "#8D8AF1", "#D8D9FF",
                    "#D6D2E0", "#CEC5BE", "#BBA97A", "#AD9764", "#846E34"
                };
        }


        /// <summary>
        /// A property rather than a method, but it still builds a fresh array on each read, so
        /// changing the returned array does not affect later reads.
        /// </summary>
        public static SKColor[] Standard10ZoneSkColors
        {
            get
            {
                var colors = new List<SKColor>
                {
                    new(0x15, 0x19, 0x73), // "151973"
                    new(0x2E, 0x31, 0x9B), // "2E319B"
                    new(0x6B, 0x68, 0xF3), // "6B68F3"
                    new(0x8D, 0x8A, 0xF1), // "8D8AF1"
                    new(0xD8, 0xD9, 0xFF), // "D8D9FF"
                    new(0xD6, 0xD2, 0xE0), // "D6D2E0"
                    new(0xCE, 0xC5, 0xBE), // "CEC5BE"
                    new(0xBB, 0xA9, 0x7A), // "BBA97A"
                    new(0xAD, 0x97, 0x64), // "AD9764"
                    new(0x84, 0x6E, 0x34)  // "846E34"
                };

                return colors.ToArray();
            }

        }

        /// <summary>
        /// Parses the hex list and appends opaque white as the eleventh entry, at index 10.
        /// </summary>
        public static List<SKColor> Standard10ZoneSkColorsPlusWhite()

        {
            var skColors = SkiaSharpColors_Helper.HexColorsToSKColors(Standard10ZoneColors());

            var returnColors = skColors.ToList();

            returnColors.Add(new SKColor(255, 255, 255));
            return returnColors;
        }
    }
}

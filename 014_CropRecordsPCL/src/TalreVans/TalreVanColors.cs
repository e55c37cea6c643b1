/*
 * Supplies the standard ten-zone palette in three forms: hex strings, SKColor values, and a parsed
 * list with white appended. It also adds an extension that formats an SKColor as a hex string.
 */
using CropRecordsPCL.Helper;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.TalreVans
{
    public static class TalreVanColors
    {
        public const int StandardZoneCount = 10;


        public static string[] Standard10ZoneColors()
        {
            return new string[]
                {
                    "#EC3400", "#F16B00", "#F7A400", "#FCE000", "#FFFF00",
                    "#B0E300", "#6EC700", "#52B800", "#239C00", "#008000"
                };
        }


        /// <summary>
        /// Same ten colors and order as the hex list, built from byte literals without parsing, as
        /// a new array on every call.
        /// </summary>
        public static SKColor[] Standard10ZoneSkColors()
        {
            var colors =  new List<SKColor>
            {
                new SKColor(0xEC, 0x34, 0x00), // "#EC3400"
                new SKColor(0xF1, 0x6B, 0x00), // "#F16B00"
                new SKColor(0xF7, 0xA4, 0x00), // "#F7A400"
                new SKColor(0xFC, 0xE0, 0x00), // "#FCE000"
                new SKColor(0xFF, 0xFF, 0x00), // "#FFFF00"
                new SKColor(0xB0, 0xE3, 0x00), // "#B0E300"
                new SKColor(0x6E, 0xC7, 0x00), // "#6EC700"
                new SKColor(0x52, 0xB8, 0x00), // "#52B800"
                new SKColor(0x23, 0x9C, 0x00), // "#239C00"
                new SKColor(0x00, 0x80, 0x00)  // "#008000"
            };

            return colors.ToArray();

        }



        /// <summary>
        /// Parses the hex list and appends opaque white as an eleventh entry, at index 10.
        /// </summary>
        public static List<SKColor> Standard10ZoneSkColorsPlusWhite()

        {
            var skColors = SkiaSharpColors_Helper.HexColorsToSKColors(Standard10ZoneColors());

            var returnColors = skColors.ToList();

            returnColors.Add(new SKColor(255, 255, 255));
            return returnColors;
        }




        /// <summary>
        /// SKColor.ToString gives #aarrggbb. Uppercasing it and removing a leading FF alpha yields
        /// #RRGGBB for opaque colors, so #ffec3400 becomes #EC3400, while translucent colors keep
        /// all eight digits.
        /// </summary>
        public static string ToRGBFormat(this SKColor skColor)
        {
            return skColor.ToString().ToUpper().Replace("#FF", "#");

        }


    }
}

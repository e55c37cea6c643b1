/*
 * Turns a grid value into a SWAT zone number by first mapping it to an RGB colour with the grid's
 * colour lookup. That colour is then matched against a fixed table of exact RGB triples. Zones run
 * from 1 to 10, and two different triples both give zone 10. Any colour not in the table raises an
 * exception, so a value whose colour falls outside the table cannot be zoned.
 */
using System;
using CropRecordsPCL.GIS.SwatMaps;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridColorToSwatZone
    {
        public static int GetZoneOfThisValueWithinTheGridAsIfItWereAZoneMap(this Grid grid, double value)
        {
            // The last argument to the colour lookup is passed as false; the returned triple must
            // match the table below exactly.
            var (r,g,b) = GridValueToColor.GetColorOfThisValueWithinTheGrid(grid, value, false);
            var z = GetSwatZoneFromColors(r,g,b);
            return z;
        }

        public static int GetSwatZoneFromColors(int r, int g, int b)
        {
            // Comparison is exact on all three channels, so a colour off by one in any channel is
            // not matched.
            if (r == 236 && g == 52 && b == 0)
            {
                return 1;
            }
            else if (r == 241 && g == 107 && b == 0)
            {
                return 2;
            }
            else if (r == 247 && g == 164 && b == 0)
            {
                return 3;
            }
            else if (r == 252 && g == 224 && b == 0)
            {
                return 4;
            }
            else if (r == 255 && g == 255 && b == 0)
            {
                return 5;
            }
            else if (r == 176 && g == 227 && b == 0)
            {
                return 6;
            }
            else if (r == 110 && g == 199 && b == 0)
            {
                return 7;
            }
            else if (r == 82 && g == 184 && b == 0)
            {
                return 8;
            }
            else if (r == 35 && g == 156 && b == 0)
            {
                return 9;
            }
            else if (r == 0 && g == 128 && b == 0) // both of these these due to different b values (usually below zone 9) that we need to catch
            {
                return 10;
            }
            else if (r == 255 && g == 255 && b == 255)// both of these these due to different b values (usually below zone 9) that we need to catch
            {
                return 10;
            }

            // Reached only when no triple matched; the message carries the RGB values for
            // diagnosis.
            throw new Exception($"Color RGB ({r},{g},{b}) not defined.");
        }

        /// <summary>
        /// Wraps the integer zone in SwatZoneNumber.From; an unmatched colour throws before the
        /// wrap.
        /// </summary>
        public static SwatZoneNumber GetSwatZoneNumberFromColors(int r, int g, int b)
        {
            var b1 = GetSwatZoneFromColors(r,g,b);
            SwatZoneNumber s = SwatZoneNumber.From(b1);
            return s;
        }
    }
}

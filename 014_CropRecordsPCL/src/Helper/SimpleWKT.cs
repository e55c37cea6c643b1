/*
 * Builds and reads polygon text in WKT form. It can make a bounding square from min/max
 * coordinates, write the first ring of a GeoLibrary Polygon, turn single-parenthesis polygons into
 * double ones, and scan coordinate pairs for their extents. Coordinates are written longitude
 * first with the invariant culture, so decimals use a dot.
 */
using System;
using System.Globalization;
using System.Linq;
using GeoLibrary.Model;
using System.Text.RegularExpressions;



namespace CropRecordsPCL.Helper
{
    public class SimpleWKT
    {


        public static string DoubleWrapThisWKTPolygon(string wkt)
        {
            // Example: "POLYGON(1 2, 3 4)" becomes "POLYGON((1 2, 3 4))"; the replacement only
            // matches the uppercase keyword, while the closing parenthesis is always appended.
            if (wkt.ToLower().StartsWith("polygon((") && wkt.ToLower().EndsWith("))"))
            {
                return wkt;
            }
            else
            {
                wkt = wkt.Replace("POLYGON(", "POLYGON((");
                wkt = wkt + ")";
                return wkt;
            }
        }

        public static string WKTSquare(double minLat, double minLon, double maxLat, double maxLon)
        {
            // Walks northeast, northwest, southwest, southeast and back to northeast to close the
            // ring, with single parentheses that DoubleWrapThisWKTPolygon can widen.
            string returnThis = "POLYGON(";
            returnThis = returnThis + maxLon.ToString(CultureInfo.InvariantCulture) + " " + maxLat.ToString(CultureInfo.InvariantCulture) + ", "; // ne
            returnThis = returnThis + minLon.ToString(CultureInfo.InvariantCulture) + " " + maxLat.ToString(CultureInfo.InvariantCulture) + ", "; // nw
            returnThis = returnThis + minLon.ToString(CultureInfo.InvariantCulture) + " " + minLat.ToString(CultureInfo.InvariantCulture) + ", "; // sw
            returnThis = returnThis + maxLon.ToString(CultureInfo.InvariantCulture) + " " + minLat.ToString(CultureInfo.InvariantCulture) + ", "; // se
            returnThis = returnThis + maxLon.ToString(CultureInfo.InvariantCulture) + " " + maxLat.ToString(CultureInfo.InvariantCulture);        // ne final
            returnThis += ")";
            return returnThis;
        }

        public static (double northMax, double southMin, double eastMax, double westMin) WKTBounds(string WKT)
        {
            // Matches any two runs of digits, dots and minus signs separated by spaces:
            // "POLYGON((10.5 -3, 12 4))" gives east 12, west 10.5, north 4, south -3.
            const string pair = @"([\-\.\d]+)[ ]+([\-\.\d]+)";
            var matches = Regex.Matches(WKT, pair);

            // Sentinels let the first pair set all four values; if nothing matches, they come back
            // unchanged.
            var northMax = double.MinValue;
            var southMin = double.MaxValue;
            var eastMax = double.MinValue;
            var westMin = double.MaxValue;

            foreach (Match match in matches)
            {
                var x = Convert.ToDouble(match.Groups[1].Value);
                var y = Convert.ToDouble(match.Groups[2].Value);

                if (x > eastMax)
                {
                    eastMax = x;
                }

                if (x < westMin)
                {
                    westMin = x;
                }

                if (y > northMax)
                {
                    northMax = y;
                }

                if (y < southMin)
                {
                    southMin = y;
                }
            }

            return (northMax: northMax, southMin: southMin, eastMax: eastMax, westMin: westMin);
        }
        public static string GetWKT(Polygon polygon)
        {

            // A missing polygon, missing ring list or empty first ring gives the placeholder
            // "POLYGON(())" instead of an exception.
            if (polygon == null)
            {
                return "POLYGON(())";
            }
            if (polygon.LineStrings == null)
            {
                return "POLYGON(())";
            }

            if (polygon.LineStrings.Count < 1)
            {
                return "POLYGON(())";
            }
            if (polygon.LineStrings[0].Count < 1)
            {
                return "POLYGON(())";
            }

            string WKT = "POLYGON((";

            WKT = WKT + polygon.LineStrings[0][0].Longitude.ToString(CultureInfo.InvariantCulture) + " " + polygon.LineStrings[0][0].Latitude.ToString(CultureInfo.InvariantCulture);
            // Only the first ring is written, and its points are joined with ", " as given,
            // without closing the ring.
            for (int i = 1; i < polygon.LineStrings[0].Count; i++)
            {

                WKT = WKT + ", " + polygon.LineStrings[0][i].Longitude.ToString(CultureInfo.InvariantCulture) + " " + polygon.LineStrings[0][i].Latitude.ToString(CultureInfo.InvariantCulture);

            }
            WKT += "))";
            return WKT;
        }

    }
}

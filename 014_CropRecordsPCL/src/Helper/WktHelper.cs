/*
 * Converts between WKT MULTIPOINT text and lists of CRPointD2. Parsing strips the keyword and the
 * outer parentheses, then splits on commas and reads two space-separated numbers from each piece.
 * Writing does the reverse, and its output can be parsed back.
 */
using CropRecordsPCL.GIS;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace CropRecordsPCL.Helper
{
    public static class WktHelper
    {
        public static List<CRPointD2>? ParseWKTMultiPoint(string wkt)
        {
            // Null, empty or whitespace input gives an empty list, not null.
            if (string.IsNullOrWhiteSpace(wkt))
                return new List<CRPointD2>();
            List<CRPointD2> points = new List<CRPointD2>();
            // The first ten characters are dropped without checking what they are, so the input
            // must start with the keyword. For example, "MULTIPOINT ((1 2), (3 4))" becomes "((1
            // 2), (3 4))" and then, once the outer parentheses are removed, "(1 2), (3 4)".
            wkt = wkt.Substring("MULTIPOINT".Length).Trim();
            if (wkt.StartsWith("(")) wkt = wkt.Substring(1);
            if (wkt.EndsWith(")")) wkt = wkt.Substring(0, wkt.Length - 1);

            string[] pointPairs = wkt.Split(',');

            // Parse each point
            foreach (string pointPair in pointPairs)
            {
                // Both the "(1 2)" form and the bare "1 2" form reduce to "1 2". A piece that
                // splits into anything other than two tokens, such as three coordinates or numbers
                // separated by two spaces, is skipped without an error.
                string[] coordinates = pointPair.Trim().TrimStart('(').TrimEnd(')').Trim().Split(' ');

                if (coordinates.Length == 2)
                {
                    // Parses in the invariant culture, so "1.5" reads the same in every locale. The
                    // first value is passed as the first CRPointD2 argument.
                    double lat = double.Parse(coordinates[0], CultureInfo.InvariantCulture);
                    double lon = double.Parse(coordinates[1], CultureInfo.InvariantCulture);
                    points.Add(new CRPointD2(lat, lon));
                }
            }
            return points;

        }

        public static string CreateWKTMultiPoint(List<CRPointD2> points)
        {
            if (points.Count == 0)
            {
                // An empty list is written as a single point at (0, 0), so parsing it back gives
                // one point, not an empty list.
                return "MULTIPOINT (0 0)";
            }

            StringBuilder wkt = new StringBuilder();
            wkt.Append("MULTIPOINT ");
            List<string> pointStrings = new List<string>();

            foreach (CRPointD2 point in points)
            {
                // Formats with the invariant culture, so the output reads back correctly under
                // any culture.
                pointStrings.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1}", point.X, point.Y));
            }

            // Points (1, 2) and (3, 4) give "MULTIPOINT (1 2, 3 4)".
            wkt.Append($"({string.Join(", ", pointStrings)})");
            return wkt.ToString();
        }
    }
}

/*
 * A single WKT point parsed from text, with a zero-size bounding box at its coordinates. It
 * contains only an exactly equal latitude and longitude.
 */
using CropRecordsPCL.Helper;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace CropRecordsPCL.GIS.WKT
{
    public class CRWKT_Point : CRWKT
    {
        /// <summary>
        /// These are public fields rather than properties so double.TryParse can write into them as
        /// out arguments.
        /// </summary>
        public double Latitude;
        public double Longitude;
        public CRWKT_Point()
        {
            GeometryType = CRWKT_GeometryType.Point;
        }
        public CRWKT_Point(string wkt)
        {
            GeometryType = CRWKT_GeometryType.Point;
            ///POINT (3.745957 197.949277)
            if (wkt.StartsWith("POINT", StringComparison.OrdinalIgnoreCase))
            {
                string val = wkt.Substring("POINT".Length, wkt.Length - "POINT".Length).Trim();
                // Captures two non-blank tokens inside closing parentheses at the end, so
                // "(3.745957 197.949277)" gives "3.745957" and "197.949277".
                string pattern = "\\(\\s?(\\S+)\\s+(\\S+)\\s?\\)$";
                foreach(Match match in Regex.Matches(val, pattern))
                {
                    if(match.Success && match.Groups.Count == 3)
                    {
                        // Here the first number goes to Latitude, the reverse of the polygon
                        // parsers. A failed parse, or no match, leaves the value at 0.
                        double.TryParse(match.Groups[1].Value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out Latitude);
                        double.TryParse(match.Groups[2].Value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out Longitude);
                    }
                }
            }
            BoundingBox.MinLatitude = Latitude;
            BoundingBox.MaxLatitude = Latitude;
            BoundingBox.MinLongitude = Longitude;
            BoundingBox.MaxLongitude = Longitude;
        }

        public override bool Intersects(CRWKT otherWKT)
        {
            return false;
        }

        public override bool ContainsPoint(double lat, double lon)
        {
            return (Latitude == lat && Longitude == lon);
        }
    }
}

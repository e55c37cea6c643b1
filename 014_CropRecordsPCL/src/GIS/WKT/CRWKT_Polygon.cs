using CropRecordsPCL.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CropRecordsPCL.GIS.WKT
{
    /// <summary>
    /// Rings are not told apart as outer or hole. Containment uses the even-odd count over all of
    /// them.
    /// </summary>
    public class CRWKT_Polygon : CRWKT
    {
        /// an interior ring is a hole, or cutout of the polygon. Two inner rings = count 2, One outer ring - the perimeter of the polygon
        /// if ring count is even then it is not considered inside the polygon i.e. there is a hole over the top of it. If odd then point is
        /// inside some polygon.
        public List<WKT_Polygon_Ring> Rings { get; set; } = new List<WKT_Polygon_Ring>();

        public CRWKT_Polygon()
        {
            GeometryType = CRWKT_GeometryType.Polygon;
        }
        public CRWKT_Polygon(string wkt)
        {
            GeometryType = CRWKT_GeometryType.Polygon;
            /// Polygons are found between ( followed by (, or between ) followed by ,
            /// ignore ( followed by number.
            try
            {
                // These start inverted so the first parsed coordinate sets both min and max.
                double minLatitude = 180;
                double maxLatitude = -180;
                double minLongitude = 180;
                double maxLongitude = -180;
                if (wkt.StartsWith("POLYGON", StringComparison.OrdinalIgnoreCase))
                {
                    string outside = wkt.Substring("POLYGON".Length, wkt.Length - "POLYGON".Length).Trim();
                    // Removes the outer parentheses by position. This assumes the text ends with
                    // ")".
                    outside = outside.Substring(1, outside.Length - 2);
                    // Captures each innermost coordinate list. Exponent notation and Z values fail
                    // to match.
                    string pattern = "\\(([0-9 _.,-]*)\\),*";
                    foreach (Match match1 in Regex.Matches(outside, pattern))
                    {
                        if (match1.Success && match1.Groups.Count > 0)
                        {
                            
                            string[] points = match1.Groups[1].Value.Split(',');
                            WKT_Polygon_Ring polyRing = new WKT_Polygon_Ring();
                            foreach (var point1 in points)
                            {
                                string[] latLon = point1.Trim().Split(' ');
                                if (latLon.Length == 2)
                                {
                                    double latitude = 0;
                                    double longitude = 0;
                                    // The first token goes to longitude here, as in the
                                    // multipolygon parser, so WKT x is stored as longitude.
                                    double.TryParse(latLon[0], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out longitude);
                                    double.TryParse(latLon[1], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out latitude);

                                    if (minLatitude > latitude) minLatitude = latitude;
                                    if (maxLatitude < latitude) maxLatitude = latitude;

                                    if (minLongitude > longitude) minLongitude = longitude;
                                    if (maxLongitude < longitude) maxLongitude = longitude;

                                    var wktPoint = new WKTPoint(latitude, longitude);
                                    polyRing.Points.Add(wktPoint);
                                }
                            }
                            if (polyRing.Points.Count > 0)
                            {
                                Rings.Add(polyRing);
                            }
                        }
                    }
                    // The box is only set if no exception happened before this line.
                    BoundingBox.MinLatitude = minLatitude;
                    BoundingBox.MaxLatitude = maxLatitude;
                    BoundingBox.MinLongitude = minLongitude;
                    BoundingBox.MaxLongitude = maxLongitude;
                }

            }
            catch (Exception ex)
            {

            }
        }

        public override bool Intersects(CRWKT otherWKT)
        {
            return false;
        }

        /// <summary>
        /// A point on the edge of the bounding box goes on to the ring test.
        /// </summary>
        public override bool ContainsPoint(double lat, double lon)
        {
            if(BoundingBox.ContainsPoint(lat, lon))
            {
                /// get inside/outside count
                int insiderCount = 0;
                foreach (var ring in Rings)
                {
                    if (ring.ContainsPoint(lat, lon))
                    {
                        insiderCount++;
                    }
                }
                /// even inside count mean's the point is outside of the polygon
                return (insiderCount % 2 > 0);
            }
            return false;
        }


    }

    public class WKT_Polygon_Ring
    {
        public bool ContainsPoint(double lat, double lon)
        {
            return WKTPoint_Manager.PointIsInsideRing(Points, lat, lon);
        }

        public List<WKTPoint> Points { get; set; } = new List<WKTPoint>();
    }
}

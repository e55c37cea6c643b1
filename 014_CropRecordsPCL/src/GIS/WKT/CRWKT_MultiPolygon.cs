/*
 * Parses MULTIPOLYGON text into polygons made of rings of WKTPoint vertices and tracks a bounding
 * box while reading. It also writes the shape back as WKT and tests whether a latitude/longitude
 * lies inside. Point tests go from the overall bounding box, to each polygon, to each ring, where
 * the ring test counts edge crossings. A parsing exception is caught, which keeps whatever was
 * added before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CropRecordsPCL.GIS.WKT
{
    public class CRWKT_MultiPolygon : CRWKT
    {
        public List<CRWKT_MultiPolygon_Polygon> Polygons { get; set; } = new List<CRWKT_MultiPolygon_Polygon>();

        public CRWKT_MultiPolygon()
        {
            GeometryType = CRWKT_GeometryType.MultiPolygon;
        }
        public CRWKT_MultiPolygon(string wkt)
        {
            GeometryType = CRWKT_GeometryType.MultiPolygon;
            /// Polygons are found between ( followed by (, or between ) followed by ,
            /// ignore ( followed by number.
            try
            {
                // The limits start inverted so the first vertex sets both. If no vertex is read,
                // min 180 stays above max -180, and the box then rejects every point.
                double minLatitude = 180;
                double maxLatitude = -180;
                double minLongitude = 180;
                double maxLongitude = -180;
                //MULTIPOLYGON (((30 20, 45 40, 10 40, 30 20)),((15 5, 40 10, 10 20, 5 10, 15 5)))
                //[ (30 20, 45 40, 10 40, 30 20), (15 5, 40 10, 10 20, 5 10, 15 5) ]
                //[ (30 20, 45 40, 10 40, 30 20)] [ (15 5, 40 10, 10 20, 5 10, 15 5) ]
                if (wkt != "MULTIPOLYGON ()" && wkt.StartsWith("MULTIPOLYGON", StringComparison.OrdinalIgnoreCase))
                {
                    string tempWKT = wkt.Substring("MULTIPOLYGON".Length, wkt.Length - "MULTIPOLYGON".Length).Trim();
                    // Removes the outer parentheses, so "(((30 20, ...)),((15 5, ...)))" becomes
                    // "((30 20, ...)),((15 5, ...))". Each piece the split returns is read as one
                    // polygon.
                    tempWKT = tempWKT.Substring(1, tempWKT.Length - 2); // remove first and second parenthesis

                    var polyStrings = Helper.String_Helper.SplitByCommasButNotInBrackets(tempWKT);
                    foreach (var poly in polyStrings)
                    {
                        /// remove first and last parenthesis
                        CRWKT_MultiPolygon_Polygon thePolygon = new CRWKT_MultiPolygon_Polygon();

                        // Drops the polygon's own parentheses, so "((a),(b))" leaves "(a),(b)",
                        // one parenthesised group per ring.
                        string outside = poly.Trim().Substring(1, poly.Length - 2);// remove first and second parenthesis
                        // Group 1 is a ring's coordinate list. Only digits, spaces, underscores,
                        // dots, commas and minus signs are allowed, so a ring containing any other
                        // character, such as an exponent, is not matched at all.
                        string pattern = "\\(([0-9 _.,-]*)\\),*";
                        foreach (Match match1 in Regex.Matches(outside, pattern))
                        {
                            if (match1.Success)
                            {
                                if (match1.Groups.Count > 0)
                                {
                                    foreach (var group in match1.Groups)
                                    {
                                        _ = (Group)group;
                                    }
                                    string[] points = match1.Groups[1].Value.Split(',');
                                    var polyRing = new CRWKT_MultiPolygon_Polygon_Ring();
                                    foreach (var point1 in points)
                                    {
                                        string[] latLon = point1.Trim().Split(' ');
                                        // Only two-token pairs are kept, so a third coordinate, or
                                        // a doubled space that splits into an extra empty token,
                                        // drops that vertex. "30 20" gives longitude 30 and
                                        // latitude 20, and an unparseable token becomes 0.
                                        if (latLon.Length == 2)
                                        {
                                            double latitude = 0;
                                            double longitude = 0;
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
                                    // Empty rings, and polygons left without rings, are dropped
                                    // rather than stored.
                                    if (polyRing.Points.Count > 0)
                                    {
                                        thePolygon.Rings.Add(polyRing);
                                    }
                                }
                            }
                        }
                        if (thePolygon.Rings.Count > 0)
                        {
                            Polygons.Add(thePolygon);
                        }
                    }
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

        /// <summary>
        /// Rebuilds WKT from the parsed parts. Vertices print longitude first with invariant
        /// formatting, so output such as "MULTIPOLYGON (((30 20, 45 40, 10 40, 30 20)))" parses
        /// back the same way.
        /// </summary>
        public override string ToString()
        {
            List<string> polyStrings = new List<string>();
            foreach (var poly in Polygons)
            {
                polyStrings.Add(poly.ToString());
            }
            return string.Format("MULTIPOLYGON ({0})", string.Join(",", polyStrings));
        }

        public override bool ContainsPoint(double lat, double lon)
        {
            // The bounding box rejects far points cheaply before any ring is walked. A point
            // counts as inside if any one polygon holds it.
            if (BoundingBox.ContainsPoint(lat, lon))
            {
                foreach (var poly in Polygons)
                {
                    if (poly.ContainsPoint(lat, lon))
                    {
                        return true;
                    }
                }
                return false;
            }
            return false;
        }
    }
    public class CRWKT_MultiPolygon_Polygon
    {
        public override string ToString()
        {
            List<string> ringStrings = new List<string>();
            foreach (var ring in Rings)
            {
                ringStrings.Add(ring.ToString());
            }
            return "(" + string.Join(",", ringStrings) + ")";
        }

        /// <summary>
        /// Same ring text as ToString, but prefixed with "POLYGON" and no space, for use as a
        /// standalone polygon.
        /// </summary>
        public string ToStringPolygon()
        {
            List<string> ringStrings = new List<string>();
            foreach (var ring in Rings)
            {
                ringStrings.Add(ring.ToString());
            }
            return "POLYGON" + "(" + string.Join(",", ringStrings) + ")";
        }

        /// <summary>
        /// Counts the rings that contain the point and treats an odd count as inside. Inside the
        /// outer ring only gives 1, which is true; inside the outer ring and one hole gives 2,
        /// which is false.
        /// </summary>
        public bool ContainsPoint(double lat, double lon)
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
        public List<CRWKT_MultiPolygon_Polygon_Ring> Rings { get; set; } = new List<CRWKT_MultiPolygon_Polygon_Ring>();
    }
    public class CRWKT_MultiPolygon_Polygon_Ring
    {
        public override string ToString()
        {
            List<string> pointStrings = new List<string>();
            foreach (var point in Points)
            {
                pointStrings.Add(point.ToString());
            }
            return "(" + string.Join(", ", pointStrings) + ")";
        }

        /// <summary>
        /// Casts a segment from the point toward (-1000, -1000) and counts the ring edges it
        /// crosses. The ring wraps from the last vertex back to the first.
        /// </summary>
        public bool ContainsPoint(double lat, double lon)
        {
            return WKTPoint_Manager.PointIsInsideRing(Points, lat, lon);
        }
        public List<WKTPoint> Points { get; set; } = new List<WKTPoint>();
    }
}

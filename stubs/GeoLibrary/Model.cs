// Stand-in for the GeoLibrary package (not served here): lon/lat points, line strings and
// polygons, read from WKT or GeoJSON and written back, with planar area and intersection.
// Only the members the project calls.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace GeoLibrary.Model
{
    public abstract class Geometry
    {
        public static Geometry FromWkt(string wkt)
        {
            string text = wkt.Trim();
            string kind = text.Substring(0, text.IndexOf('(')).Trim().ToUpperInvariant();
            string body = text.Substring(text.IndexOf('('));
            switch (kind)
            {
                case "POINT":
                    return ParsePoints(body)[0];
                case "POLYGON":
                    return new Polygon(Rings(body));
                case "MULTIPOLYGON":
                    return new MultiPolygon(Groups(body).Select(g => new Polygon(Rings(g))).ToList());
                // This stub reads only points, polygons and multipolygons, and throws
                // FormatException for anything else; the GeoLibrary package's own reader also
                // takes line strings, multi-points and multi-line strings.
                default:
                    throw new FormatException("Unsupported WKT: " + kind);
            }
        }

        public static Geometry FromGeoJson(string geoJson)
        {
            var token = Newtonsoft.Json.Linq.JObject.Parse(geoJson);
            var coordinates = token["coordinates"];
            Point ToPoint(Newtonsoft.Json.Linq.JToken c) => new Point((double)c[0], (double)c[1]);
            LineString ToLine(Newtonsoft.Json.Linq.JToken c) => new LineString(c.Select(ToPoint).ToArray());
            Polygon ToPolygon(Newtonsoft.Json.Linq.JToken c) => new Polygon(c.Select(ToLine).ToList());
            switch ((string)token["type"])
            {
                case "Point":
                    return ToPoint(coordinates);
                case "Polygon":
                    return ToPolygon(coordinates);
                case "MultiPolygon":
                    return new MultiPolygon(coordinates.Select(ToPolygon).ToList());
                default:
                    throw new FormatException("Unsupported GeoJSON: " + token["type"]);
            }
        }

        /// <summary>
        /// True when the two geometries share at least one point (edges crossing or one inside
        /// the other).
        /// </summary>
        public bool IsIntersects(Geometry other)
        {
            var mine = Segments().ToList();
            var theirs = other.Segments().ToList();
            foreach (var a in mine)
            {
                foreach (var b in theirs)
                {
                    if (Cross(a.Item1, a.Item2, b.Item1, b.Item2))
                    {
                        return true;
                    }
                }
            }
            return other.Vertices().Any(Contains) || Vertices().Any(other.Contains);
        }

        internal abstract IEnumerable<Point> Vertices();

        internal abstract IEnumerable<(Point, Point)> Segments();

        internal virtual bool Contains(Point p)
        {
            return false;
        }

        private static bool Cross(Point p1, Point p2, Point p3, Point p4)
        {
            double d1 = Orient(p3, p4, p1), d2 = Orient(p3, p4, p2), d3 = Orient(p1, p2, p3), d4 = Orient(p1, p2, p4);
            if (((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0)))
            {
                return true;
            }
            return (d1 == 0 && OnSegment(p3, p4, p1)) || (d2 == 0 && OnSegment(p3, p4, p2))
                || (d3 == 0 && OnSegment(p1, p2, p3)) || (d4 == 0 && OnSegment(p1, p2, p4));
        }

        private static double Orient(Point a, Point b, Point c)
        {
            return (b.Longitude - a.Longitude) * (c.Latitude - a.Latitude) - (b.Latitude - a.Latitude) * (c.Longitude - a.Longitude);
        }

        private static bool OnSegment(Point a, Point b, Point p)
        {
            return Math.Min(a.Longitude, b.Longitude) <= p.Longitude && p.Longitude <= Math.Max(a.Longitude, b.Longitude)
                && Math.Min(a.Latitude, b.Latitude) <= p.Latitude && p.Latitude <= Math.Max(a.Latitude, b.Latitude);
        }

        private static Point[] ParsePoints(string body)
        {
            return body.Trim().Trim('(', ')').Split(',').Select(pair =>
            {
                var xy = pair.Trim().Trim('(', ')').Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                return new Point(double.Parse(xy[0], CultureInfo.InvariantCulture), double.Parse(xy[1], CultureInfo.InvariantCulture));
            }).ToArray();
        }

        private static List<LineString> Rings(string body)
        {
            return Groups(body).Select(g => new LineString(ParsePoints(g))).ToList();
        }

        /// <summary>
        /// The parenthesised groups one level inside the outer parentheses.
        /// </summary>
        private static List<string> Groups(string body)
        {
            var groups = new List<string>();
            int depth = 0, start = -1;
            string inner = body.Trim();
            inner = inner.Substring(1, inner.Length - 2);
            for (int i = 0; i < inner.Length; i++)
            {
                if (inner[i] == '(')
                {
                    if (depth++ == 0) start = i;
                }
                else if (inner[i] == ')')
                {
                    if (--depth == 0) groups.Add(inner.Substring(start, i - start + 1));
                }
            }
            return groups;
        }
    }

    public class Point : Geometry
    {
        public Point(double longitude, double latitude)
        {
            Longitude = longitude;
            Latitude = latitude;
        }

        public double Longitude { get; set; }
        public double Latitude { get; set; }

        internal override IEnumerable<Point> Vertices() { yield return this; }

        internal override IEnumerable<(Point, Point)> Segments() { yield return (this, this); }
    }

    public class LineString : List<Point>
    {
        public LineString(IEnumerable<Point> points) : base(points)
        {
        }

        public IEnumerable<Point> Coordinates => this;
    }

    public class Polygon : Geometry
    {
        public Polygon(List<LineString> lineStrings)
        {
            LineStrings = lineStrings;
        }

        /// <summary>
        /// The outer ring first, then any holes.
        /// </summary>
        public List<LineString> LineStrings { get; set; }

        /// <summary>
        /// Signed planar (shoelace) area of the outer ring less its holes, in squared degrees.
        /// </summary>
        public double Area
        {
            get
            {
                double area = 0;
                for (int r = 0; r < LineStrings.Count; r++)
                {
                    double ring = 0;
                    var pts = LineStrings[r];
                    for (int i = 0; i < pts.Count; i++)
                    {
                        var a = pts[i];
                        var b = pts[(i + 1) % pts.Count];
                        ring += a.Longitude * b.Latitude - b.Longitude * a.Latitude;
                    }
                    // Holes take their size off the outer ring, whatever their winding.
                    area = r == 0 ? ring / 2 : area - Math.Sign(area) * Math.Abs(ring / 2);
                }
                return area;
            }
        }

        internal override IEnumerable<Point> Vertices() => LineStrings.SelectMany(l => l);

        internal override IEnumerable<(Point, Point)> Segments()
        {
            foreach (var ring in LineStrings)
            {
                for (int i = 0; i < ring.Count; i++)
                {
                    yield return (ring[i], ring[(i + 1) % ring.Count]);
                }
            }
        }

        internal override bool Contains(Point p)
        {
            bool inside = false;
            foreach (var ring in LineStrings)
            {
                for (int i = 0, j = ring.Count - 1; i < ring.Count; j = i++)
                {
                    if ((ring[i].Latitude > p.Latitude) != (ring[j].Latitude > p.Latitude) &&
                        p.Longitude < (ring[j].Longitude - ring[i].Longitude) * (p.Latitude - ring[i].Latitude) / (ring[j].Latitude - ring[i].Latitude) + ring[i].Longitude)
                    {
                        inside = !inside;
                    }
                }
            }
            return inside;
        }
    }

    public class MultiPolygon : Geometry
    {
        public MultiPolygon(List<Polygon> polygons)
        {
            Polygons = polygons;
        }

        public List<Polygon> Polygons { get; set; }

        internal override IEnumerable<Point> Vertices() => Polygons.SelectMany(p => p.Vertices());

        internal override IEnumerable<(Point, Point)> Segments() => Polygons.SelectMany(p => p.Segments());

        internal override bool Contains(Point p) => Polygons.Any(x => x.Contains(p));
    }
}

namespace GeoLibrary.IO.Wkt
{
    using GeoLibrary.Model;

    public static class WktWriter
    {
        public static string ToWkt(Geometry geometry)
        {
            string P(Point p) => p.Longitude.ToString(CultureInfo.InvariantCulture) + " " + p.Latitude.ToString(CultureInfo.InvariantCulture);
            string L(IEnumerable<Point> l) => "(" + string.Join(", ", l.Select(P)) + ")";
            string G(Polygon g) => "(" + string.Join(", ", g.LineStrings.Select(L)) + ")";
            switch (geometry)
            {
                case Point p:
                    return "POINT (" + P(p) + ")";
                case Polygon g:
                    return "POLYGON " + G(g);
                case MultiPolygon m:
                    return "MULTIPOLYGON (" + string.Join(", ", m.Polygons.Select(G)) + ")";
                default:
                    throw new NotSupportedException(geometry.GetType().Name);
            }
        }
    }
}

namespace GeoLibrary.IO.GeoJson
{
    using GeoLibrary.Model;

    public static class GeoJsonWriter
    {
        public static string ToGeoJson(Geometry geometry)
        {
            string P(Point p) => "[" + p.Longitude.ToString(CultureInfo.InvariantCulture) + "," + p.Latitude.ToString(CultureInfo.InvariantCulture) + "]";
            string L(IEnumerable<Point> l) => "[" + string.Join(",", l.Select(P)) + "]";
            string G(Polygon g) => "[" + string.Join(",", g.LineStrings.Select(L)) + "]";
            var sb = new StringBuilder("{\"type\":\"");
            switch (geometry)
            {
                case Point p:
                    sb.Append("Point\",\"coordinates\":").Append(P(p));
                    break;
                case Polygon g:
                    sb.Append("Polygon\",\"coordinates\":").Append(G(g));
                    break;
                case MultiPolygon m:
                    sb.Append("MultiPolygon\",\"coordinates\":[").Append(string.Join(",", m.Polygons.Select(G))).Append(']');
                    break;
                default:
                    throw new NotSupportedException(geometry.GetType().Name);
            }
            return sb.Append('}').ToString();
        }
    }
}

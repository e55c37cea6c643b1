using CropRecordsPCL.GIS;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;

namespace CropRecordsPCL
{
    public static class NetTopologySuiteExtensions
    {
        public static string ToGeoJson(this MultiPolygon source)
        {
            GeoJsonWriter writer = new GeoJsonWriter();
            return writer.Write(source);
        }
        /// <summary>
        /// Each pair is checked only one way, so a later polygon that contains an earlier one and
        /// touches it counts as invalid.
        /// </summary>
        public static bool IsValidFieldBoundaryPolygonSet(this IEnumerable<Polygon> polygons)
        {
            Polygon[] polyArray = polygons.ToArray();
            for(int i = 0; i < polyArray.Length; i++)
            {
                Polygon polyI = polyArray[i];
                for (int j = i + 1; j < polyArray.Length; j++)
                {
                    Polygon polyJ = polyArray[j];
                    // A pair passes if the first contains the second or they do not touch at all.
                    if(!polyI.Contains(polyJ) && polyI.Intersects(polyJ))
                    {
                        // If one of the boundaries doesn't contain another field but touches another field don't load it.
                        // if one of the boundaries contains another field, or it doesn't intersect another field, load it.
                        return false;
                    }
                }
            }
            return true;
        }
        public static MultiPolygon ToMultiPolygon(this IEnumerable<Polygon> polygons)
        {
            return new MultiPolygon(polygons.ToArray());
        }
        public static MultiPoint ToMultiPoints(this IEnumerable<CRPointD2> points)
        {
            // Point here is the NetTopologySuite geometry, not System.Drawing.
            return new MultiPoint(points.Select(p => new Point(p.X, p.Y)).ToArray());
        }
    }
}

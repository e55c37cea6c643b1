using CropRecordsPCL.GIS.NTS.GeometryTransforms;
using CropRecordsPCL.Models.SwatSoils;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;
using NetTopologySuite.LinearReferencing;
using NetTopologySuite.Operation.Union;

namespace JalmeDor.Core.GIS.Polygons
{
    public static class PolygonIntersector
    {
        public static List<string> GetIntersectingSoilPolygonIds(Dictionary<string, SoilPolygonData> soilPolygons, string wktPolygon)
        {
            /// <summary>
            /// Checks if the given NetTopologySuite geometry intersects with any of the soil polygons
            /// </summary>
            /// <param name="soilPolygons">The dictionary of soil polygons with their ids</param>
            /// <param name="wktPolygon">The polygon wkt to check for intersections</param>
            /// <returns>A list of soil polygon ids that intersect with the given geometry. The first is the one with the greatest intersection</returns>
            var reader = new WKTReader();
            var wktGeometry = reader.Read(wktPolygon);
            return GetIntersectingSoilPolygonIds(soilPolygons, wktGeometry);
        }

        /// <summary>
        /// Each soil polygon is tested with Intersects before computing Intersection, because the
        /// intersection is costly and only needed for real overlaps.
        /// </summary>
        public static List<string> GetIntersectingSoilPolygonIds(Dictionary<string, SoilPolygonData> soilPolygons, Geometry polygon)
        {
            /// <summary>
            /// Checks if the given NetTopologySuite geometry intersects with any of the soil polygons
            /// </summary>
            /// <param name="soilPolygons">The dictionary of soil polygons with their ids</param>
            /// <param name="polygon">The polygon geometry to check for intersections</param>
            /// <returns>A list of soil polygon ids that intersect with the given geometry. The first is the one with the greatest intersection</returns>
            var intersectingSoilPolygonIds = new List<(string, double)>();
            foreach (var soilPolygon in soilPolygons)
            {
                if (polygon.Intersects(soilPolygon.Value.Polygon))
                {
                    // Area is in the units of the input coordinates, so degrees give square
                    // degrees; it only serves for ranking.
                    double area = polygon.Intersection(soilPolygon.Value.Polygon).Area;
                    intersectingSoilPolygonIds.Add((soilPolygon.Key, area));
                }
            }
            // Sorting by overlap area puts the dominant soil polygon first; an empty list means no
            // overlap.
            return intersectingSoilPolygonIds.OrderByDescending(x => x.Item2).Select(x => x.Item1).ToList();
        }

        /// <summary>
        /// Returns the first match in dictionary order, so a point on a shared edge may resolve to
        /// either neighbour.
        /// </summary>
        public static string GetIntersectingSoilPolygonId(Dictionary<string, SoilPolygonData> soilPolygons, Point point)
        {
            /// <summary>
            /// Checks if the given NetTopologySuite geometry intersects with any of the soil polygons
            /// </summary>
            /// <param name="soilPolygons">The dictionary of soil polygons with their ids</param>
            /// <param name="point">The point to check for intersections</param>
            /// <returns>The first soil polygon id that intersects with the given geometry</returns>
            foreach (var soilPolygon in soilPolygons)
            {
                if (soilPolygon.Value.Polygon.Intersects(point))
                    return soilPolygon.Key;
            }
            // An empty string means the point lies in no soil polygon.
            return string.Empty;
        }
    }

}

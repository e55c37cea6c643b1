/*
 * Turns NetTopologySuite polygon geometry into SharpKml polygons for writing KML. The public entry
 * point checks the geometry type and hands polygons to the polygon converter. That converter
 * builds the outer boundary from the shell and one inner boundary per hole, passing every ring
 * through the ring converter.
 */
using SharpKml.Base;
using SharpKml.Dom;
using NetTopologySuite.Geometries;
using Geometry = NetTopologySuite.Geometries.Geometry;
using LinearRing = NetTopologySuite.Geometries.LinearRing;
using Polygon = NetTopologySuite.Geometries.Polygon;

namespace JalmeDor.Core.GIS.KML.Helpers
{
    public static class GeometryConverter
    {
        /// <summary>
        /// Converts a NetTopologySuite Geometry to a SharpKml Geometry
        /// </summary>
        /// <param name="geometry">NetTopologySuite Geometry</param>
        /// <returns>SharpKml Geometry</returns>
        public static SharpKml.Dom.Geometry ConvertGeometryToKmlGeometry(Geometry geometry)
        {
            if (geometry is Polygon polygon)
            {
                return ConvertPolygonToKmlPolygon(polygon);
            }
            else if (geometry is MultiPolygon multiPolygon && multiPolygon.NumGeometries == 1)
            {
                // A MultiPolygon with exactly one part is unwrapped to that Polygon, so it is
                // written the same as a plain polygon.
                var singlePolygon = (Polygon)multiPolygon.GetGeometryN(0);
                return ConvertPolygonToKmlPolygon(singlePolygon);
            }
            // Every other geometry type, and any MultiPolygon with zero or several parts, gives
            // null. KmlDocumentBuilder skips features whose conversion returns null.
            return null;
        }

        /// <summary>
        /// Converts a NetTopolgSuite Polygon to a SharpKml Polygon
        /// </summary>
        /// <param name="polygon">NetTopologySuite Polygon</param>
        /// <returns>SharpKml Polygon</returns>
        private static SharpKml.Dom.Polygon ConvertPolygonToKmlPolygon(Polygon polygon)
        {
            var kmlPolygon = new SharpKml.Dom.Polygon();
            kmlPolygon.OuterBoundary = new OuterBoundary
            {
                LinearRing = ConvertLinearRingToKmlLinearRing(polygon.Shell)
            };

            // Holes are added in their stored order. A polygon without holes gets only an outer
            // boundary.
            foreach (var innerRing in polygon.Holes)
            {
                kmlPolygon.AddInnerBoundary(new InnerBoundary
                {
                    LinearRing = ConvertLinearRingToKmlLinearRing(innerRing)
                });
            }
            return kmlPolygon;
        }

        /// <summary>
        /// Converts a NetTopologySuite LinearRing to a SharpKml LinearRing
        /// </summary>
        /// <param name="linearRing">NetTopologySuite LinearRing</param>
        /// <returns>SharpKml LinearRing</returns>
        private static SharpKml.Dom.LinearRing ConvertLinearRingToKmlLinearRing(LinearRing linearRing)
        {
            var kmlLinearRing = new SharpKml.Dom.LinearRing();
            var coordinates = new CoordinateCollection();
            foreach (var coord in linearRing.Coordinates)
            {
                // SharpKml's Vector takes latitude first, so Y is passed as latitude and X as
                // longitude.
                coordinates.Add(new Vector(coord.Y, coord.X, coord.Z));
            }
            kmlLinearRing.Coordinates = coordinates;
            return kmlLinearRing;
        }
    }
}

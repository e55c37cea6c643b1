using CropRecordsPCL.GIS.NTS.GeometryTransforms;
using NetTopologySuite.IO;

namespace JalmeDor.Core.GIS.Polygons
{
    public class PolygonInflator
    {
        /// <summary>
        /// Buffering happens in UTM metres, not degrees, so the distance is true ground distance;
        /// the zone and hemisphere must match the polygon or the result is distorted.
        /// </summary>
        public static string InflateWGS84PolygonWkt(string polygon, double metersToInflate, int utmZone, bool isNorthernHemisphere)
        {
            /// <summary>
            /// Creates a geometry from a given WKT polygon and xy inflaction length.
            /// </summary>
            /// <param name="polygon"> WKT of polygon to inflate.</param>
            /// <param name="metersToInflate">Distance in meters to inflate the polygon.</param>
            /// <param name="utmZone">UTM zone of input polygon WKT.</param>
            /// <param name="isNorthernHemisphere">True if the polygon is in the northern hemisphere, otherwise false.</param>
            /// <returns>String WKT of the inflated polygon</returns>
            var reader = new WKTReader();
            var geometry = reader.Read(polygon);
            var wgs84toUtmTransform = new WGS84ToUtmTransform(utmZone, isNorthernHemisphere);
            // A negative distance shrinks the outline, and a shrink larger than the shape yields
            // an empty geometry.
            geometry = GeometryTransformer.TransformCoordinates(geometry, wgs84toUtmTransform.Transform).Buffer(metersToInflate);
            var utmToWGS84Transform = new UtmToWGS84Transform(utmZone, isNorthernHemisphere);
            // Converting back keeps the output in the same WGS84 coordinates as the input WKT.
            geometry = GeometryTransformer.TransformCoordinates(geometry, utmToWGS84Transform.Transform);
            var writer = new WKTWriter();
            return writer.Write(geometry);
        }
    }
}

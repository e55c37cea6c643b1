using CropRecordsPCL.GIS;
using NetTopologySuite.Geometries;

namespace JalmeDor.Core.GIS.NTS
{
    public static class GeometryCreator
    {
        public static Geometry CreateCircleGeometry(UTMPoint circleOrigin, double radiusInMeters)
        {
            var coordinate = new Coordinate(circleOrigin.Easting, circleOrigin.Northing);

            // Create a new geometry factory for UTM coordinate system
            var precisionModel = new PrecisionModel();

            // Builds an EPSG code for WGS84 UTM, for example zone 33 north gives 32633 and zone 33
            // south gives 32733.
            var epsgCode = circleOrigin.NorthernHemisphere ? 32600 + circleOrigin.ZoneNumber : 32700 + circleOrigin.ZoneNumber;
            var geometryFactory = new GeometryFactory(precisionModel, epsgCode);
            
            // Create a point geometry using the UTM coordinate
            Point utmPoint = geometryFactory.CreatePoint(coordinate);
            
            // Buffer the point by the radius in meters
            Geometry bufferedGeometry = utmPoint.Buffer(radiusInMeters);
            
            return bufferedGeometry;
        }
    }
}

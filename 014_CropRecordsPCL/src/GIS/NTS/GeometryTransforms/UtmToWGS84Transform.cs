/*
 * Converts UTM easting/northing into geographic coordinates for one zone and hemisphere, both
 * fixed at construction. It is meant for use with GeometryTransformer.
 */
using NetTopologySuite.Geometries;

namespace CropRecordsPCL.GIS.NTS.GeometryTransforms;

public class UtmToWGS84Transform
{
    private readonly int _zone;
    private readonly bool _isNorthernHemisphere;
    private LatLngUTMConverter utmConverter = new LatLngUTMConverter();

    public UtmToWGS84Transform(int zone, bool isNorthernHemisphere)
    {
        _zone = zone;
        _isNorthernHemisphere = isNorthernHemisphere;
    }

    public Func<Coordinate, Coordinate> Transform => coord =>
    {
        return ConvertUtmToLatLon(coord.X, coord.Y);
    };

    private Coordinate ConvertUtmToLatLon(double x, double y)
    {
        var latLon = utmConverter.convertUtmToLatLng(x, y, _zone, _isNorthernHemisphere);
        // Keeps the X-east, Y-north layout of the input, so UTM X maps to longitude and UTM Y to
        // latitude.
        return new Coordinate(latLon.Lon, latLon.Lat); // Note: Longitude comes first
    }

}

/*
 * Converts geographic coordinates, with longitude in X and latitude in Y, into UTM easting in X
 * and northing in Y. It always uses the zone given at construction.
 */
using CropRecordsPCL.GIS;
using NetTopologySuite.Geometries;

namespace CropRecordsPCL.GIS.NTS.GeometryTransforms;

public class WGS84ToUtmTransform
{
    private readonly int _zoneOverride;
    private readonly bool _isNorthernHemisphereOverride;
    private LatLngUTMConverter utmConverter = new LatLngUTMConverter();

    public WGS84ToUtmTransform(int zoneOverride, bool isNorthernHemisphereOverride)
    {
        _zoneOverride = zoneOverride;
        _isNorthernHemisphereOverride = isNorthernHemisphereOverride;
    }

    public Func<Coordinate, Coordinate> Transform => coord =>
    {
        // The order is swapped here because the converter takes latitude first.
        return ConvertLatLonToUtm(coord.Y, coord.X);
    };

    private Coordinate ConvertLatLonToUtm(double lat, double lon)
    {
        UTMPoint utm = utmConverter.convertLatLngToUtm(lat, lon, _zoneOverride);
        return new Coordinate(utm.Easting, utm.Northing);
    }
}

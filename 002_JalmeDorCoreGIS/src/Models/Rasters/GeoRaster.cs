using CropRecordsPCL.Models.Rasters;

namespace JalmeDor.Core.GIS.Models.Rasters;

/// <summary>
/// A raster with the edges of the area it covers: latitude and longitude or, for rasters read
/// from grid files, northing and easting.
/// </summary>
public class GeoRaster<T>
{
    public Raster<T> Raster { get; set; }
    public double LatitudeNorth { get; set; }
    public double LatitudeSouth { get; set; }
    public double LongitudeWest { get; set; }
    public double LongitudeEast { get; set; }

    public GeoRaster(Raster<T> raster, double latitudeNorth, double latitudeSouth, double longitudeWest, double longitudeEast)
    {
        Raster = raster;
        LatitudeNorth = latitudeNorth;
        LatitudeSouth = latitudeSouth;
        LongitudeWest = longitudeWest;
        LongitudeEast = longitudeEast;
    }

    public GeoRaster(int width, int height, double latitudeNorth, double latitudeSouth, double longitudeWest, double longitudeEast)
        : this(new Raster<T>(width, height), latitudeNorth, latitudeSouth, longitudeWest, longitudeEast)
    {
    }
}

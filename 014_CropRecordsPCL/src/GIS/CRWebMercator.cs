/*
 * Converts between latitude and longitude, spherical Web Mercator meters, and map tile
 * coordinates, using a sphere of radius EarthRadius and 256-pixel tiles.
 */
using CropRecordsPCL.GIS;
using System;

namespace CropRecordsPCL.GIS
{
    public class CRWebMercator
    {
        const int TileSize = 256;
        public const int EarthRadius = 6378137;
        public const int EarthCircumference = (int)(EarthRadius * 2 * Math.PI);
        /// <summary>
        /// InitialResolution is meters per pixel at zoom 0, about 156543.03. OriginShift is half
        /// the circumference, about 20037508.34, which is the meter value of longitude 180.
        /// </summary>
        const double InitialResolution = 2 * Math.PI * EarthRadius / TileSize;
        const double OriginShift = 2 * Math.PI * EarthRadius / 2.0;


        public static SRVectorD2 LatLonToMeters(double lat, double lon)
        {
            var m = new SRVectorD2();
            m.X = lon * OriginShift / 180.0;
            // Y is worked out in degrees first and then scaled to meters the same way as X;
            // latitude 0 gives Y 0.
            m.Y = Math.Log(Math.Tan((90 + lat) * Math.PI / 360.0)) / (Math.PI / 180.0);
            m.Y = m.Y * OriginShift / 180.0;
            return m;
        }

        public static CRLatLon MetersToLatLon(SRVectorD2 m)
        {
            var latlon = new CRLatLon();
            latlon.Lon = (m.X / OriginShift) * 180.0;
            latlon.Lat = (m.Y / OriginShift) * 180.0;
            // Reverses LatLonToMeters: the meter Y is scaled back to degrees and then passed
            // through the inverse Mercator function.
            latlon.Lat = (180 / Math.PI) * (2 * Math.Atan(Math.Exp(latlon.Lat * Math.PI / 180.0)) - Math.PI / 2.0);
            return latlon;
        }

        public static CRTilePosition GetTilePositionAtLatLon(int zoom, double latitude, double longitude)
        {
            var position = new CRTilePosition();
            // There are 1 << zoom tiles along each axis; at zoom 1, latitude 0 and longitude 0
            // give position (1, 1), the corner shared by all four tiles.
            position.X = (float)(((1 << zoom) * ((double)longitude + 180.0d) / 360.0d));
            position.Y = (float)(((1 << zoom) * (1.0d - Math.Log(Math.Tan(latitude * Math.PI / 180.0d) + 1.0d / Math.Cos(latitude * Math.PI / 180.0d)) / Math.PI) / 2.0d));
            position.Z = zoom;
            return position;
        }

        public static CRTileInfo GetTileAtLatLon(int zoom, double latitude, double longitude)
        {
            var position = GetTilePositionAtLatLon(zoom, latitude, longitude);
            return position.TileInfo();
        }

        public static double GetLongitudeFromTile(int x, int zoom)
        {
            // Gives the longitude of the tile column's west edge; x equal to 1 << zoom gives 180.
            double longitude = (x / Math.Pow(2.0, zoom) * 360.0) - 180.0;
            return longitude;
        }

        public static double GetLatitudeFromTile(int y, int zoom)
        {
            // Gives the latitude of the tile row's north edge, reversing the Y formula in
            // GetTilePositionAtLatLon.
            var n = Math.PI - ((2.0 * Math.PI * y) / Math.Pow(2.0, zoom));
            var latitude = (180.0 / Math.PI * Math.Atan(Math.Sinh(n)));
            return latitude;
        }
    }
}

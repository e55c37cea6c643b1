/*
 * Extension methods that turn a fractional map tile position into whole-tile indices, into
 * latitude and longitude, or into a position shifted by a pixel offset.
 */
using CropRecordsPCL.GIS;
using System;

namespace CropRecordsPCL.GIS
{
    public static class CRTilePosition_Manager
    {
        public static CRTileInfo TileInfo(this CRTilePosition tilePosition)
        {
            // The casts truncate toward zero, so X 2.9 gives tile 2.
            return new CRTileInfo((int)tilePosition.X, (int)tilePosition.Y, (int)tilePosition.Z);
        }

        public static CRLatLon GetLatLonFromTilePosition(this CRTilePosition tilePosition)
        {
            CRLatLon latlon = new CRLatLon();
            // Fractional X and Y give points inside a tile: at Z 0, position (0.5, 0.5) gives
            // longitude 0 and latitude 0.
            var n = Math.PI - ((2.0 * Math.PI * tilePosition.Y) / Math.Pow(2.0, tilePosition.Z));
            latlon.Lon = (float)((tilePosition.X / Math.Pow(2.0, tilePosition.Z) * 360.0) - 180.0);
            latlon.Lat = (float)(180.0 / Math.PI * Math.Atan(Math.Sinh(n)));
            return latlon;
        }

        public static CRTilePosition GetTilePosition_Offset(this CRTilePosition crTilePosition, double pixels_x_offset, double pixels_y_offset)
        {
            // Uses 256 pixels per tile, the same as CRTilePosition.ImageWidth, so X 3 plus a
            // 128-pixel offset gives 3.5; zoom is unchanged.
            var newTilePosition = new CRTilePosition()
            {
                X = ((crTilePosition.X * 256) + pixels_x_offset) / 256,
                Y = ((crTilePosition.Y * 256) + pixels_y_offset) / 256,
                Z = crTilePosition.Z
            };

            return newTilePosition;
        }
    }
}

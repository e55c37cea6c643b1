/*
 * Finds the SWAT zone, or the colour, under a latitude/longitude on a georeferenced raster. Each
 * sampler maps the position to a 0..1 UV fraction of the raster's extent, then rounds that to a
 * pixel index clamped to the last row or column. When the pixel falls off the raster, the result
 * is -1 or no colour. The KMZ and bitmap variants read their bounds in degrees and sample a colour
 * pixel; the grid variant first projects the point to UTM in the farm's zone and reads a numeric
 * cell.
 */
using System;
using System.Linq;
using CropRecordsPCL.GIS;

namespace CropRecordsPCL.GIS
{
    public static class SwatMapSamplers
    {
        public static int GetSwatZone(string swatMapKMZPath, double latitude, double longitude)
        {
            // Loads the KMZ on every call, so code sampling many points can load it once and use
            // the bitmap overload.
            var kmz = GeoSKBitmap.CreateFromKMZ(swatMapKMZPath);

            return GetSwatZone(kmz, latitude, longitude);
        }

        /// <summary>
        /// Returns -1 if latitude/longitude is outside of the bitmap
        /// </summary>
        public static int GetSwatZone(GeoSKBitmap swatMap, double latitude, double longitude)
        {
            var uv = CropRecordsPCL.TD.GeometryHelperGeneric.GetUVAtRealWorldPositionYFlipped(longitude, latitude, swatMap.LatitudeNorth, swatMap.LatitudeSouth, swatMap.LongitudeWest, swatMap.LongitudeEast);
            // A UV above 1 forces -1, and a negative UV rounds to a negative index; both fail the
            // on-map test. The clamp keeps a UV of exactly 1 on the last pixel: with width 100,
            // uv.X 0.996 rounds to 100 and is clamped to 99.
            var pixelX = uv.X > 1 ? -1 : (int)(Math.Min(Math.Round(uv.X * swatMap.Bitmap.Width), swatMap.Bitmap.Width - 1));
            var pixelY = uv.Y > 1 ? -1 : (int)(Math.Min(Math.Round(uv.Y * swatMap.Bitmap.Height), swatMap.Bitmap.Height - 1));
            var onMap = pixelX >= 0 && pixelX < swatMap.Bitmap.Width && pixelY >= 0 && pixelY < swatMap.Bitmap.Height;
            var zone = -1;
            if (onMap)
            {
                var pixel = swatMap.Bitmap.GetPixel(pixelX, pixelY);
                zone = CropRecordsPCL.Helper.SWAT.GetSWATZoneFromColor(pixel);
            }

            return zone;
        }

        public static bool TryGetColor(GeoSKBitmap swatMap, double latitude, double longitude, out SkiaSharp.SKColor pixel)
        {
            var uv = CropRecordsPCL.TD.GeometryHelperGeneric.GetUVAtRealWorldPositionYFlipped(longitude, latitude, swatMap.LatitudeNorth, swatMap.LatitudeSouth, swatMap.LongitudeWest, swatMap.LongitudeEast);
            var pixelX = uv.X > 1 ? -1 : (int)(Math.Min(Math.Round(uv.X * swatMap.Bitmap.Width), swatMap.Bitmap.Width - 1));
            var pixelY = uv.Y > 1 ? -1 : (int)(Math.Min(Math.Round(uv.Y * swatMap.Bitmap.Height), swatMap.Bitmap.Height - 1));
            var onMap = pixelX >= 0 && pixelX < swatMap.Bitmap.Width && pixelY >= 0 && pixelY < swatMap.Bitmap.Height;
            pixel = SkiaSharp.SKColors.Transparent;
            if (onMap)
            {
                pixel = swatMap.Bitmap.GetPixel(pixelX, pixelY);
            }

            // A pixel equal to SKColors.Transparent counts as no data, so even an on-map pixel of
            // that colour returns false.
            return pixel != SkiaSharp.SKColors.Transparent;
        }

        /// <summary>
        /// Returns -1 if latitude/longitude is outside of the bitmap
        /// </summary>
        public static int GetSwatZone(MultiKMZExport.GrdFile swatMap, double latitude, double longitude, int farmUtmZone)
        {
            var swatMapArray = swatMap.Map.GetMapValues();
            var utmEutmN = swatMap.pointfabric.GetUTMfromWGS(longitude, latitude, farmUtmZone);
            // Item2 of the returned pair is used as the easting and Item1 as the northing.
            var utmEutmN2 = new { UtmE = utmEutmN.Item2, UtmN = utmEutmN.Item1 };
            var uv = CropRecordsPCL.TD.GeometryHelperGeneric.GetUVAtRealWorldPosition(
                utmEutmN2.UtmE,
                utmEutmN2.UtmN,
                    swatMap.Yhi,
                    swatMap.Ylo,
                    swatMap.Xlo,
                    swatMap.Xhi
                    );
            var pixelX = uv.X > 1 ? -1 : (int)(Math.Min(Math.Round(uv.X * swatMap.Nx), swatMap.Nx - 1));
            var pixelY = uv.Y > 1 ? -1 : (int)(Math.Min(Math.Round(uv.Y * swatMap.Ny), swatMap.Ny - 1));
            var onMap = pixelX >= 0 && pixelX < swatMap.Nx && pixelY >= 0 && pixelY < swatMap.Ny;
            var zone = -1;
            if (onMap)
            {
                // Cells are read in row-major order: row pixelY times the map width, plus column
                // pixelX.
                var pixelVal = swatMapArray[(pixelY * (swatMap.Map.Width)) + pixelX];
                zone = (int)swatMap.GetZone(pixelVal);
            }

            return zone;
        }
    }
}

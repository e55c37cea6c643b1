/*
 * Places a ground overlay image into a new bitmap that covers the given bounds, at the overlay's
 * own pixel density. The bounds are first widened in place to include the overlay's corners. The
 * overlay and the bounds are then converted to UTM so that pixels per metre can be derived. The
 * overlay is copied pixel by pixel at its offset, and any pixel falling outside the new bitmap is
 * dropped.
 */
using SkiaSharp;
using System;

namespace CropRecordsPCL.GIS
{
    internal static class CRKmz_GroundOverlayBufferer
    {
        public static void CreateBufferedBitmapFromGroundOverlay(CRGIS_GroundOverlay groundOverlay, CRBounds bounds, out SKBitmap bitmap, out double pixelsPerMeterX, out double pixelsPerMeterY)
        {
            LatLngUTMConverter converter = new LatLngUTMConverter();
            // These calls change the caller's bounds; X carries longitude and Y carries latitude,
            // which is why MinY and MinX are passed as latitude and longitude below.
            bounds.AddPoint(new SRVectorD2(groundOverlay.Longitude_West, groundOverlay.Latitude_South));
            bounds.AddPoint(new SRVectorD2(groundOverlay.Longitude_East, groundOverlay.Latitude_North));
            SKBitmap groundOverlayBitmap = SKBitmap.Decode(groundOverlay.Overlay);

            UTMPoint overlaySouthWest = converter.convertLatLngToUtm(groundOverlay.Latitude_South, groundOverlay.Longitude_West);
            UTMPoint overlayNorthEast = converter.convertLatLngToUtm(groundOverlay.Latitude_North, groundOverlay.Longitude_East);
            // A 1000-pixel-wide overlay spanning 500 m of easting gives 2 pixels per metre; the
            // same density sizes the output bitmap.
            pixelsPerMeterX = groundOverlayBitmap.Width / (overlayNorthEast.Easting - overlaySouthWest.Easting);
            pixelsPerMeterY = groundOverlayBitmap.Height / (overlayNorthEast.Northing - overlaySouthWest.Northing);

            UTMPoint boundsSouthWest = converter.convertLatLngToUtm(bounds.MinY, bounds.MinX);
            UTMPoint boundsNorthEast = converter.convertLatLngToUtm(bounds.MaxY, bounds.MaxX);

            bitmap = new SKBitmap(new SKImageInfo((int)Math.Ceiling((boundsNorthEast.Easting - boundsSouthWest.Easting) * pixelsPerMeterX),
                (int)Math.Ceiling((boundsNorthEast.Northing - boundsSouthWest.Northing) * pixelsPerMeterY)));
            int xStart = (int)Math.Round((overlaySouthWest.Easting - boundsSouthWest.Easting) * pixelsPerMeterX);
            // Bitmap row 0 is the north edge, so the row offset is measured down from the bounds'
            // northing rather than up from its southing.
            int yStart = (int)Math.Round((boundsNorthEast.Northing - overlayNorthEast.Northing) * pixelsPerMeterY);
            for (int y = 0; y < groundOverlayBitmap.Height; y++)
            {
                int xx = xStart;
                for (int x = 0; x < groundOverlayBitmap.Width; x++)
                {
                    if (xx >= 0 && yStart >= 0 && xx < bitmap.Width && yStart < bitmap.Height)
                    {
                        bitmap.SetPixel(xx, yStart, groundOverlayBitmap.GetPixel(x, y));
                    }
                    xx++;
                }
                yStart++;
            }
        }
    }
}

/*
 * Holds a georeferenced overlay image as encoded bytes with its north, south, east and west
 * bounds, and answers per-location lookups against it. On the first lookup the bytes and bounds
 * are turned into a GeoSKBitmap, and that bitmap is cached. The image and bounds must therefore be
 * set before the first call; later changes to them are not picked up.
 */
using SkiaSharp;
using System;

namespace CropRecordsPCL.GIS
{
    public class CRGIS_GroundOverlay : ICRGIS_Overlay
    {
        public double Latitude_North { get; set; }
        public double Latitude_South { get; set; }
        public double Longitude_East { get; set; }
        public double Longitude_West { get; set; }

        private GeoSKBitmap _geoSKBitmap;

        public string OverlayFileName { get; set; } = "";

        public byte[] Overlay { get; set; }
        public DateTime LastWriteTime { get; set; }

        public string[] Names { get; set; }
        public string[] Descriptions { get; set; }

        public bool TryGetSwatZone(double latitude, double longitude, out int swatZone)
        {
            if (this._geoSKBitmap == null)
            {
                this._geoSKBitmap = new GeoSKBitmap(this.Overlay,
                            Latitude_North, Latitude_South, Longitude_West, Longitude_East);
            }
            // Only a zone greater than zero counts as found.
            swatZone = SwatMapSamplers.GetSwatZone(this._geoSKBitmap, latitude, longitude);
            return swatZone > 0;
        }

        public bool TryGetColor(double latitude, double longitude, out SKColor color)
        {
            if (this._geoSKBitmap == null)
            {
                this._geoSKBitmap = new GeoSKBitmap(this.Overlay,
                            Latitude_North, Latitude_South, Longitude_West, Longitude_East);
            }
            return SwatMapSamplers.TryGetColor(this._geoSKBitmap, latitude, longitude, out color);
        }
    }
}

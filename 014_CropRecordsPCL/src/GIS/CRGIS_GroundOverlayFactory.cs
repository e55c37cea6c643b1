/*
 * Builds a CRGIS_GroundOverlay from an in-memory GeoSKBitmap. It copies the four bounds and
 * PNG-encodes the bitmap into Overlay, the form CRGIS_GroundOverlay decodes on its first lookup.
 */
using System.IO;
using System.Linq;

namespace CropRecordsPCL.GIS
{
    public class CRGIS_GroundOverlayFactory
    {
        public static CRGIS_GroundOverlay CreateFromGeoSKBitmap(GeoSKBitmap geoSKBitmap)
        {
            var retObj = new CRGIS_GroundOverlay();
            retObj.Latitude_North = geoSKBitmap.LatitudeNorth;
            retObj.Latitude_South = geoSKBitmap.LatitudeSouth;
            retObj.Longitude_East = geoSKBitmap.LongitudeEast;
            retObj.Longitude_West = geoSKBitmap.LongitudeWest;

            using (MemoryStream ms = new MemoryStream())
            {
                // The encoded data is copied into a memory stream so Overlay holds a standalone
                // byte array.
                using (var data = geoSKBitmap.Bitmap.Encode(SkiaSharp.SKEncodedImageFormat.Png, 100))
                {
                    data.SaveTo(ms);
                    retObj.Overlay = ms.ToArray();

                }
            }

            return retObj;
        }
    }
}

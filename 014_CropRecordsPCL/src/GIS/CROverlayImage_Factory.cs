/*
 * Gives CRGISOverlay a fresh, transparent SkiaSharp-backed image of the given size and corners on
 * each call.
 */
namespace CropRecordsPCL.GIS
{
    public class CROverlayImage_Factory: ICROverlayImage_Factory
    {
        public ICROverlayImage CreateNew(int width, int height, CRLatLon northWestCorner, CRLatLon southEastCorner)
        {
            return new GIS.CROverlayImageSkiaSharp1(width, height, northWestCorner, southEastCorner);
        }
    }
}

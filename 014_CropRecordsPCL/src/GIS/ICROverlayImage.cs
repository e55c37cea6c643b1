/*
 * Declares a drawing surface for map overlays, whose area is pinned to a geographic box by two
 * corner coordinates, and a factory that builds one from an integer size and those corners.
 */
namespace CropRecordsPCL.GIS
{
    public interface ICROverlayImage
    {
        CRLatLon NorthWestCorner { get; }
        CRLatLon SouthEastCorner { get; }

        void DrawCircle(double X, double Y, double Radius, CR_RGBA fillColor);
        void DrawRectangle(double centerX, double centerY, double width, double height, CR_RGBA fillColor, CR_RGBA borderColor);
        void DrawTriangle(double centerX, double centerY, double size, CR_RGBA fillColor, CR_RGBA borderColor);
        void DrawPolygon(CRPointD2[] points, CR_RGBA lineColor, double lineWidth);
        void DrawText(double centerX, double centerY, string text, double heightPixels, CR_RGBA textColor);
        /// <summary>
        /// Returns the finished drawing as a byte array in memory, as an alternative to writing it
        /// to a path with SaveAs or SaveAsJpg.
        /// </summary>
        byte[] GetBytes();
        void SaveAs(string path);
        void SaveAsJpg(string path);
    }

    public interface ICROverlayImage_Factory
    {
        ICROverlayImage CreateNew(int width, int height, CRLatLon northWestCorner, CRLatLon southEastCorner);
    }
}

namespace CropRecordsPCL.GIS.WKT
{
    public class WKT_SimpleShapes
    {
        public static string GetRectangleWKT(double maxLat, double minLat, double maxLon, double minLon)
        {
            // Writes five vertices to close the ring. Numbers are formatted with the invariant
            // culture.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "POLYGON(({0} {1},{2} {1},{2} {3},{0} {3},{0} {1}))", minLon, maxLat, maxLon, minLat);

        }
    }
}

namespace CropRecordsPCL.GIS.WKT
{
    public class WKT_SimpleShapes
    {
        public static string GetRectangleWKT(double maxLat, double minLat, double maxLon, double minLon)
        {
            // Writes five vertices to close the ring. Interpolation uses the current culture, like
            // WKTPoint.ToString.
            return $"POLYGON(({minLon} {maxLat},{maxLon} {maxLat},{maxLon} {minLat},{minLon} {minLat},{minLon} {maxLat}))";

        }
    }
}

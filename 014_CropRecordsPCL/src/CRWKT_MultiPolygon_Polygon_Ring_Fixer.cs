/*
 * Closes one ring in place by appending a point built from the first point's coordinates when the
 * first and last points are not exactly equal.
 */
using CropRecordsPCL.GIS.WKT;

namespace CropRecordsPCL
{
    public static class CRWKT_MultiPolygon_Polygon_Ring_Fixer
    {
        public static void FixMultiPolygonRing(this CRWKT_MultiPolygon_Polygon_Ring polygonRing)
        {
            // Rings with fewer than three points are left untouched, and the ring validator
            // rejects them.
            if (polygonRing.Points.Count < 3) return;

            var firstPoint = polygonRing.Points[0];
            var lastPoint = polygonRing.Points[^1];
            if (firstPoint.Longitude == lastPoint.Longitude && firstPoint.Latitude == lastPoint.Latitude) return;

            // Example: points A, B, C become A, B, C, A.
            polygonRing.Points.Add(new WKTPoint(firstPoint.Latitude, firstPoint.Longitude));
        }
    }
}

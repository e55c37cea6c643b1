/*
 * Requires at least three points and a first and last point with exactly equal latitude and
 * longitude, returning false with the message for the first rule broken.
 */
using CropRecordsPCL.GIS.WKT;

namespace CropRecordsPCL
{
    public static class CRWKT_MultiPolygon_Ring_Validator
    {
        public static (bool, string) Validate(this CRWKT_MultiPolygon_Polygon_Ring polygonRing)
        {
            if (polygonRing.Points.Count < 3)
                return (false, "Polygon Ring cannot have less than 3 points");

            var firstPoint = polygonRing.Points[0];
            var lastPoint = polygonRing.Points[^1];

            // A ring such as A, B, C fails here until the ring fixer appends A.
            if (firstPoint.Longitude != lastPoint.Longitude || firstPoint.Latitude != lastPoint.Latitude)
                return (false, "First and last point must be the same");

            return (true, "");
        }
    }
}

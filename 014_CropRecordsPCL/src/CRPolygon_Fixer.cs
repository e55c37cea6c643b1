/*
 * Closes a ring by appending a copy of its first point when the last point differs; rings with
 * fewer than three points are left alone.
 */
namespace CropRecordsPCL
{
    public static class CRPolygon_Fixer
    {
        public static void FixCRPolygon(this CRPolygon polygon)
        {
            if (polygon.Points.Count < 3)
            {
                return;
            }
            SRVectorD2 firstPoint = polygon.Points[0];
            SRVectorD2 lastPoint = polygon.Points[polygon.Points.Count - 1];
            // The points are compared exactly, not with the vector's tolerance.
            if (firstPoint.X != lastPoint.X || firstPoint.Y != lastPoint.Y)
            {
                polygon.Points.Add(new SRVectorD2(firstPoint.X, firstPoint.Y));
            }
        }
    }
}

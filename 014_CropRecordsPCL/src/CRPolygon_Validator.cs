/*
 * Accepts a ring only if it has at least three points and its first and last points match exactly;
 * e.g. three distinct points fail until the fixer appends a fourth.
 */
namespace CropRecordsPCL
{
    public static class CRPolygon_Validator
    {
        public static (bool,string) Validate(this CRPolygon polygon)
        {
            if (polygon.Points.Count < 3)
            {
                return (false, "Polygon cannot have less than 3 points");
            }
            SRVectorD2 firstPoint = polygon.Points[0];
            SRVectorD2 lastPoint = polygon.Points[polygon.Points.Count - 1];
            if(firstPoint.X != lastPoint.X || firstPoint.Y != lastPoint.Y)
            {
                return (false, "First and last point must be the same");
            }
            return (true, "");
        }
    }
}

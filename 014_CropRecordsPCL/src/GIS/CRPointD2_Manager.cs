/*
 * Tests whether a point lies inside a polygon by casting a ray from it toward positive X and
 * flipping a flag at each edge it crosses, so an odd number of crossings means inside.
 */
using CropRecordsPCL.GIS;


namespace CropRecordsPCL.GIS
{
    public static class CRPointD2_Manager
    {

        /// <summary>
        /// Determins if a point lies inside a polygon.
        /// Takes the polygon and the point, returns true if inside, else false.
        /// </summary>
        public static bool IsInPolygon(CRPointD2[] vertices, CRPointD2 testPoint)
        {
            int n = vertices.Length;
            if (n < 3)
                return false;
            bool result = false;
            // Starting from the last vertex makes the first edge the closing one, so the vertex
            // list need not repeat its first point.
            CRPointD2 v1 = vertices[vertices.Length - 1];
            for (int i = 0; i < n; i++)
            {
                CRPointD2 v2 = vertices[i];
                if (IsBetween(testPoint.Y, v1.Y, v2.Y))
                {
                    if ((((testPoint.Y - v1.Y) / (v2.Y - v1.Y)) * (v2.X - v1.X) + v1.X) >= testPoint.X)
                    {
                        result = !result;
                    }
                }
                else
                {
                    // An edge that meets the ray's height only at an endpoint counts once, when
                    // that endpoint lies to the right and the edge's other end is above.
                    if (testPoint.Y == v1.Y && testPoint.X < v1.X && v2.Y > testPoint.Y)
                    {
                        result = !result;
                    }
                    if (testPoint.Y == v2.Y && testPoint.X < v2.X && v1.Y > testPoint.Y)
                    {
                        result = !result;
                    }
                }
                v1 = v2;
            }
            return result;
        }
        /// <summary>
        /// The product is negative only when x lies strictly between a and b, so horizontal edges
        /// never reach the division above.
        /// </summary>
        static bool IsBetween(double x, double a, double b)
        {
            return (x - a) * (x - b) < 0;
        }
    }
}

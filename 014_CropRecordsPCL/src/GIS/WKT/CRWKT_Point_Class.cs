using CropRecordsPCL.Helper;
using System.Collections.Generic;

namespace CropRecordsPCL.GIS.WKT
{
    /// <summary>
    /// Stores latitude and longitude. Text output is in WKT order, x then y.
    /// </summary>
    public class WKTPoint
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }

        public WKTPoint(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }
        public override string ToString()
        {
            // Numbers are formatted with the invariant culture, so the text reads back as WKT.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1}", Longitude, Latitude);
        }
    }
    public static class WKTPoint_Manager
    {
        /// Returns true if the point is inside the ring false if the ring is outside
        public static bool PointIsInsideRing(List<WKTPoint> ringPoints, double latitude, double longitude)
        {
            SRVectorD2 p = new SRVectorD2(longitude, latitude);
            // This far corner lies outside any valid longitude and latitude, so the segment always
            // reaches outside the ring.
            SRVectorD2 extreme = new SRVectorD2(-1000, -1000);
            int count = 0;
            for(int pos = 0; pos < ringPoints.Count; pos++)
            {
                WKTPoint poly1 = ringPoints[pos];
                // Wraps the last vertex back to the first, so rings work whether or not they
                // repeat the closing point.
                WKTPoint poly2 = pos == ringPoints.Count - 1 ? ringPoints[0] : ringPoints[pos + 1];
                SRVectorD2 point1 = new SRVectorD2(poly1.Longitude, poly1.Latitude);
                SRVectorD2 point2 = new SRVectorD2(poly2.Longitude, poly2.Latitude);
                // Touches at an edge's second end are ignored, so a shared vertex is not counted
                // twice by the two edges that meet there.
                if(LinesIntersectExceptAtSecondEnd(p, extreme, point1, point2))
                {
                    count++;
                }
            }
            return count % 2 > 0;
        }

        private static double max(double val1, double val2)
        {
            return (val1 > val2) ? val1 : val2;
        }
        private static double min(double val1, double val2)
        {
            return (val1 < val2) ? val1 : val2;
        }
        // Given three colinear points p, q, r, the function checks if 
        // point q lies on line segment 'pr' 
        private static bool onSegment(SRVectorD2 p, SRVectorD2 q, SRVectorD2 r)
        {
            if (q.X <= max(p.X, r.X) && q.X >= min(p.X, r.X) &&
                q.Y <= max(p.Y, r.Y) && q.Y >= min(p.Y, r.Y))
                return true;

            return false;
        }

        // To find orientation of ordered triplet (p, q, r). 
        // The function returns following values 
        // 0 --> p, q and r are colinear 
        // 1 --> Clockwise 
        // 2 --> Counterclockwise 
        private static int orientation(SRVectorD2 p, SRVectorD2 q, SRVectorD2 r)
        {
            // Sign of the cross product of pq and qr. Exact zero is needed for collinear, so
            // nearly collinear points count as turning.
            double val = (q.Y - p.Y) * (r.X - q.X) -
                    (q.X - p.X) * (r.Y - q.Y);

            if (val == 0) return 0;  // colinear

            return (val > 0) ? 1 : 2; // clock or counterclock wise
        }

        // The main function that returns true if line segment 'p1q1' 
        // and 'p2q2' intersect. 
        private static bool LinesIntersect(SRVectorD2 p1, SRVectorD2 q1, SRVectorD2 p2, SRVectorD2 q2)
        {
            // Find the four orientations needed for general and 
            // special cases 
            int o1 = orientation(p1, q1, p2);
            int o2 = orientation(p1, q1, q2);
            int o3 = orientation(p2, q2, p1);
            int o4 = orientation(p2, q2, q1);

            // General case 
            if (o1 != o2 && o3 != o4)
                return true;

            // Special Cases 
            // p1, q1 and p2 are colinear and p2 lies on segment p1q1 
            if (o1 == 0 && onSegment(p1, p2, q1)) return true;

            // p1, q1 and q2 are colinear and q2 lies on segment p1q1 
            if (o2 == 0 && onSegment(p1, q2, q1)) return true;

            // p2, q2 and p1 are colinear and p1 lies on segment p2q2 
            if (o3 == 0 && onSegment(p2, p1, q2)) return true;

            // p2, q2 and q1 are colinear and q1 lies on segment p2q2 
            if (o4 == 0 && onSegment(p2, q1, q2)) return true;

            return false; // Doesn't fall in any of the above cases 
        }
        // The main function that returns true if line segment 'p1q1' 
        // and 'p2q2' intersect. We don't care about any intersection at 
        // the second line ends. Line points to be provided in counter 
        // clockwise order.
        private static bool LinesIntersectExceptAtSecondEnd(SRVectorD2 p1, SRVectorD2 q1, SRVectorD2 p2, SRVectorD2 q2)
        {
            // Find the four orientations needed for general and 
            // special cases 
            int o1 = orientation(p1, q1, p2);
            int o2 = orientation(p1, q1, q2);
            int o3 = orientation(p2, q2, p1);
            int o4 = orientation(p2, q2, q1);

            // General case 
            if (o1 != o2 && o3 != o4)
            {

                // These catch a crossing that happens exactly at an end of the ray or of the edge.
                bool q1p2Colinear = o4 == 0 && onSegment(p2, q1, q2);
                bool q2p1Colinear = o2 == 0 && onSegment(p1, q2, q1);

                // Special Cases where intersection at end points are not considered
                if (q1p2Colinear || q2p1Colinear)
                    return false;

                return true;
            }

            // Special Cases 
            // p1, q1 and p2 are colinear and p2 lies on segment p1q1 
            if (o1 == 0 && onSegment(p1, p2, q1)) return true;

            // p1, q1 and q2 are colinear and q2 lies on segment p1q1 
            if (o2 == 0 && onSegment(p1, q2, q1)) return true;

            // p2, q2 and p1 are colinear and p1 lies on segment p2q2 
            if (o3 == 0 && onSegment(p2, p1, q2)) return true;

            // p2, q2 and q1 are colinear and q1 lies on segment p2q2 
            if (o4 == 0 && onSegment(p2, q1, q2)) return true;

            return false; // Doesn't fall in any of the above cases 
        }
    }
}

/*
 * Holds the points of one polygon ring and its declared point count, and tests the ring's winding
 * direction.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.GIS
{
    public class PolygonPart
    {
        public int NumPoints { get; set; }
        public List<PolygonPartPoint> Points { get; set; } = new List<PolygonPartPoint>();

        public bool IsClockwise()
        {
            double sum = 0;
            for (int i = 0; i < Points.Count; i++) //'For each edge, compute (x2-x1) * (y2+y1)
            {
                int j = i;
                int k = (i + 1) < Points.Count ? (i + 1) : 0;

                // Example: (0,0),(0,1),(1,1),(1,0) sums to 2, so positive means clockwise with Y
                // upward; the last edge wraps back to point 0.
                sum += (Points[k].X - Points[j].X) * (Points[k].Y + Points[j].Y);
            }
            return sum > 0;
        }
    }
}

using System;
using System.Collections.Generic;

namespace CropRecordsPCL.GIS
{
    /// <summary>
    /// An edge between two points. Both endpoints are settable and start as null.
    /// </summary>
    public class AlphaShapeEdge
    {
        public AlphaShapePointF A { get; set; }        
        public AlphaShapePointF B { get; set; }        
    }
    public class AlphaShapePointF
    {
        public double X;
        public double Y;

        public AlphaShapePointF(double x1, double y1)
        {
            this.X = x1;
            this.Y = y1;
        }
    }
    /// <summary>
    /// The border of the alpha shape of a set of points: an edge between two points no more than
    /// 2 alpha apart is on the border when one of the two circles of radius alpha through both
    /// holds no other point. The edges hold the given point objects themselves.
    /// </summary>
    public class AlphaShape
    {
        public List<AlphaShapeEdge> BorderEdges { get; } = new List<AlphaShapeEdge>();

        public AlphaShape(List<AlphaShapePointF> points, float alpha)
        {
            double cellSize = 2.0 * alpha;
            var cells = new Dictionary<(long, long), List<int>>();
            for (int i = 0; i < points.Count; i++)
            {
                var key = CellOf(points[i], cellSize);
                if (!cells.TryGetValue(key, out var list)) cells[key] = list = new List<int>();
                list.Add(i);
            }

            for (int i = 0; i < points.Count; i++)
            {
                var neighbours = NeighboursOf(points[i], cellSize, cells);
                foreach (int j in neighbours)
                {
                    if (j <= i) continue;
                    var a = points[i];
                    var b = points[j];
                    double dx = b.X - a.X, dy = b.Y - a.Y;
                    double d2 = dx * dx + dy * dy;
                    if (d2 == 0 || d2 > cellSize * cellSize) continue;

                    // The two circle centres lie on the perpendicular bisector of the edge.
                    double h = Math.Sqrt(alpha * (double)alpha - d2 / 4) / Math.Sqrt(d2);
                    double mx = (a.X + b.X) / 2, my = (a.Y + b.Y) / 2;
                    if (IsEmptyCircle(mx - dy * h, my + dx * h, alpha, i, j, points, neighbours) ||
                        IsEmptyCircle(mx + dy * h, my - dx * h, alpha, i, j, points, neighbours))
                    {
                        BorderEdges.Add(new AlphaShapeEdge { A = a, B = b });
                    }
                }
            }
        }

        private static bool IsEmptyCircle(double cx, double cy, double radius, int i, int j, List<AlphaShapePointF> points, List<int> candidates)
        {
            foreach (int k in candidates)
            {
                if (k == i || k == j) continue;
                double dx = points[k].X - cx, dy = points[k].Y - cy;
                // A small tolerance keeps points lying on the circle itself from counting as inside.
                if (dx * dx + dy * dy < radius * radius * (1 - 1e-9)) return false;
            }
            return true;
        }

        private static (long, long) CellOf(AlphaShapePointF p, double cellSize)
        {
            return ((long)Math.Floor(p.X / cellSize), (long)Math.Floor(p.Y / cellSize));
        }

        /// <summary>
        /// The points of the 5 by 5 cells around a point: every point that a circle of radius
        /// alpha through it and a point within 2 alpha of it can hold.
        /// </summary>
        private static List<int> NeighboursOf(AlphaShapePointF p, double cellSize, Dictionary<(long, long), List<int>> cells)
        {
            var (cx, cy) = CellOf(p, cellSize);
            var result = new List<int>();
            for (long x = cx - 2; x <= cx + 2; x++)
            {
                for (long y = cy - 2; y <= cy + 2; y++)
                {
                    if (cells.TryGetValue((x, y), out var list)) result.AddRange(list);
                }
            }
            return result;
        }
    }
}

/*
 * Finds the interior point of a geometry that lies farthest from its boundary. The envelope is
 * tiled with square cells, each scored by the signed distance from its center plus an upper bound
 * for any point inside it. A priority queue hands out the most promising cell first, and cells are
 * split into quarters until none can beat the best distance by more than the precision.
 */
using NetTopologySuite.Geometries;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalmeDor.Core.GIS.MapCreators.NutrientMap
{
    /// <summary>
    /// This is to more quickly find the Visual Centroid of a Polygon
    /// </summary>
    public static class VisualCentroid
    {
        public static Point PoleOfInaccessibility(Geometry geom, double precision = 0.001)
        {
            if (geom == null) throw new ArgumentNullException(nameof(geom));
            if (geom.IsEmpty) return geom.Factory.CreatePoint();

            Envelope env = geom.EnvelopeInternal;
            double minX = env.MinX, minY = env.MinY, maxX = env.MaxX, maxY = env.MaxY;

            double width = maxX - minX, height = maxY - minY;
            // Starting cells are squares sized by the shorter side; a 10 by 4 envelope at the
            // origin gives cells of 4, centered at x 2, 6 and 10 with y 2.
            double cellSize = Math.Min(width, height);
            double h = cellSize / 2.0;

            // A zero-width or zero-height envelope leaves no area to search, so the lower-left
            // corner is returned.
            if (cellSize == 0) return geom.Factory.CreatePoint(new Coordinate(minX, minY));

            var cellQueue = new PriorityQueue<Cell, double>();

            for (double x = minX; x < maxX; x += cellSize)
            {
                for (double y = minY; y < maxY; y += cellSize)
                {
                    var cell = new Cell(x + h, y + h, h, geom);
                    // The bound is negated because PriorityQueue dequeues the smallest priority
                    // first.
                    cellQueue.Enqueue(cell, -cell.Max);
                }
            }

            // best = the polylabel seed: inside and far from boundary
            Coordinate seed = geom.InteriorPoint.Coordinate;
            Cell best = new Cell(seed.X, seed.Y, 0, geom);

            // Seed with centroid too (can help on odd shapes)
            var cen = geom.Centroid;
            if (!cen.IsEmpty)
            {
                Coordinate cc = cen.Coordinate;
                var cenCell = new Cell(cc.X, cc.Y, 0, geom);
                if (cenCell.D > best.D) best = cenCell;
            }

            while (cellQueue.Count > 0)
            {
                var cell = cellQueue.Dequeue();

                if (cell.D > best.D) best = cell;
                // Precision is in the geometry's coordinate units. A cell whose bound cannot
                // improve on the best by more than this is dropped without splitting.
                if (cell.Max - best.D <= precision) continue;

                double h2 = cell.H / 2.0;
                if (h2 <= 0) continue;

                var c1 = new Cell(cell.X - h2, cell.Y - h2, h2, geom);
                cellQueue.Enqueue(c1, -c1.Max);
                var c2 = new Cell(cell.X + h2, cell.Y - h2, h2, geom);
                cellQueue.Enqueue(c2, -c2.Max);
                var c3 = new Cell(cell.X - h2, cell.Y + h2, h2, geom);
                cellQueue.Enqueue(c3, -c3.Max);
                var c4 = new Cell(cell.X + h2, cell.Y + h2, h2, geom);
                cellQueue.Enqueue(c4, -c4.Max);
            }

            return geom.Factory.CreatePoint(new Coordinate(best.X, best.Y));
        }

        static double SignedDistance(double x, double y, Geometry geom)
        {
            var p = geom.Factory.CreatePoint(new Coordinate(x, y));

            bool isInside = geom.Covers(p);

            // Planar distance to boundary (works if geom is projected)
            double dist = geom.Boundary.Distance(p);

            return isInside ? dist : -dist;
        }
        private sealed class Cell
        {
            public double X { get; }
            public double Y { get; }
            public double H { get; }
            public double D { get; }
            public double Max { get; }

            public Cell(double x, double y, double h, Geometry geom)
            {
                X = x;
                Y = y;
                H = h;
                D = SignedDistance(x, y, geom);
                // H times the square root of 2 is the half-diagonal, the farthest any point in the
                // cell lies from its center, so Max bounds the distance reachable inside the cell.
                Max = D + H * Math.Sqrt(2.0);
            }
        }
    }
}

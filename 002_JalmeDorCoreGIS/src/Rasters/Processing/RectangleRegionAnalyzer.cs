/*
 * Tests whether a rectangle of raster cells holds one uniform value and, if so, describes its
 * surroundings. AnalyzeRectangleRegion scans the rectangle, builds a result from its cells and
 * bounds, then hands that result to CountMatchingEdges. CountMatchingEdges inspects the row or
 * column just outside each side and, through AddValueToResult, records each differing neighbor
 * cell in the result. The returned number is the count of sides touching the same value, or
 * int.MaxValue when the rectangle is not uniform.
 */
using System.Drawing;
using CropRecordsPCL;
using CropRecordsPCL.Models.Rasters;
using JalmeDor.Core.GIS.Rasters.Processing.Partitioning;

namespace JalmeDor.Core.GIS.Rasters.Processing
{
    internal static class RectangleRegionAnalyzer
    {
        /// <summary>
        /// Returns 0 to 4 for a uniform rectangle; result stays null whenever int.MaxValue is
        /// returned, so callers must check the returned value before using result.
        /// </summary>
        public static int AnalyzeRectangleRegion<T>(Raster<T> raster, CRBoundsPoint rectangle, out CellRegionAnalyzer.CellRegionAnalysisResult<T> result)
            where T : IEquatable<T>
        {
            result = null;
            Dictionary<T, int> neighborValuesDistribution = new Dictionary<T, int>();
            List<int> edgeCellIds = new List<int>();
            HashSet<int> neighborIds = new HashSet<int>();
            CRBoundsPoint regionBounds = new CRBoundsPoint();
            // The top-left cell sets the value that every other cell in the rectangle must equal.
            T rectangleValue = raster.Cells[rectangle.Min.Y * raster.Width + rectangle.Min.X];
            for (int i = rectangle.Min.Y; i <= rectangle.Max.Y; i++)
            {
                for (int j = rectangle.Min.X; j <= rectangle.Max.X; j++)
                {
                    regionBounds.AddPoint(new Point(j, i));
                    int id = (i * raster.Width) + j;
                    T cellValue = raster.Cells[id];
                    // Every rectangle cell is listed here, so the edge ID list starts with the
                    // rectangle's own cells before any neighbor cells are appended.
                    edgeCellIds.Add(id);
                    if (rectangleValue.Equals(cellValue))
                        continue;
                    // The first mismatch stops the scan at once.
                    return int.MaxValue;
                }
            }

            result = new CellRegionAnalyzer.CellRegionAnalysisResult<T>(
                     rectangleValue,
                     edgeCellIds,
                     neighborIds,
                     neighborValuesDistribution,
                     regionBounds);

            return CountMatchingEdges(raster, rectangle, result);
        }

        private static int CountMatchingEdges<T>(Raster<T> raster, CRBoundsPoint rectangle, CellRegionAnalyzer.CellRegionAnalysisResult<T> result)
            where T : IEquatable<T>
        {
            // Each side is scanned only when it lies inside the raster, and only along the
            // straight row or column beside it, never the diagonal corner cells. For example, a
            // 2x2 rectangle at (0,0) in a 4x4 raster skips left and top, then checks (2,0),(2,1)
            // on the right and (0,2),(1,2) below. If only (2,1) matches, the result is 1 and the
            // other three neighbors are recorded.
            var rectangleValue = raster.Cells[(rectangle.Min.Y * raster.Width) + rectangle.Min.X];
            int matchingEdgeCount = 0;
            bool hasMatchingEdge = false;
            if (rectangle.Min.X > 0)
            {
                int x = rectangle.Min.X - 1;
                for (int y = rectangle.Min.Y; y <= rectangle.Max.Y; y++)
                {
                    int cellId = (y * raster.Width) + x;
                    T adjacentValue = raster.Cells[cellId];
                    if (rectangleValue.Equals(adjacentValue))
                    {
                        hasMatchingEdge = true;
                    }
                    else
                    {
                        AddValueToResult(cellId, adjacentValue, result);
                    }
                }
            }

            // A side counts once, however many of its neighbors match.
            if (hasMatchingEdge)
                matchingEdgeCount++;

            hasMatchingEdge = false;
            if (rectangle.Max.X < raster.Width - 1)
            {
                int x = rectangle.Max.X + 1;
                for (int y = rectangle.Min.Y; y <= rectangle.Max.Y; y++)
                {
                    int cellId = (y * raster.Width) + x;
                    T adjacentValue = raster.Cells[cellId];
                    if (rectangleValue.Equals(adjacentValue))
                    {
                        hasMatchingEdge = true;
                    }
                    else
                    {
                        AddValueToResult(cellId, adjacentValue, result);
                    }
                }
            }

            if (hasMatchingEdge)
                matchingEdgeCount++;

            hasMatchingEdge = false;
            if (rectangle.Min.Y > 0)
            {
                int y = rectangle.Min.Y - 1;
                for (int x = rectangle.Min.X; x <= rectangle.Max.X; x++)
                {
                    int cellId = (y * raster.Width) + x;
                    T adjacentValue = raster.Cells[cellId];
                    if (rectangleValue.Equals(adjacentValue))
                    {
                        hasMatchingEdge = true;
                    }
                    else
                    {
                        AddValueToResult(cellId, adjacentValue, result);
                    }
                }
            }

            if (hasMatchingEdge)
                matchingEdgeCount++;

            hasMatchingEdge = false;
            if (rectangle.Max.Y < raster.Height - 1)
            {
                int y = rectangle.Max.Y + 1;
                for (int x = rectangle.Min.X; x <= rectangle.Max.X; x++)
                {
                    int cellId = (y * raster.Width) + x;
                    T adjacentValue = raster.Cells[cellId];
                    if (rectangleValue.Equals(adjacentValue))
                    {
                        hasMatchingEdge = true;
                    }
                    else
                    {
                        AddValueToResult(cellId, adjacentValue, result);
                    }
                }
            }

            if (hasMatchingEdge)
                matchingEdgeCount++;

            return matchingEdgeCount;
        }

        /// <summary>
        /// Appends the neighbor's ID and increments the tally for its value, starting a new value
        /// at zero so its first occurrence counts as 1; corners are never scanned, so no neighbor
        /// cell is reached from two sides.
        /// </summary>
        private static void AddValueToResult<T>(int cellId, T adjacentValue, CellRegionAnalyzer.CellRegionAnalysisResult<T> result)
        {
            result.EdgeCellIDs.Add(cellId);
            if (!result.NeighborValuesDistribution.ContainsKey(adjacentValue))
            {
                result.NeighborValuesDistribution[adjacentValue] = 0;
            }

            var currentValue = result.NeighborValuesDistribution[adjacentValue];
            result.NeighborValuesDistribution[adjacentValue] = currentValue + 1;
        }
    }
}

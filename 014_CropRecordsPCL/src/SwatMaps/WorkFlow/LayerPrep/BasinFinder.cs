/*
 * Finds closed basins in a row-major elevation raster: connected patches of equal elevation that
 * have no lower neighbour, touch no null cell and do not reach the raster border. DetectBasins
 * scans rows in parallel and flood-fills from each unclaimed cell through TryDetectBasin. Accepted
 * basins go into a concurrent bag, and their cells are flagged in a shared grid.
 */
using System.Collections.Concurrent;
using System.Drawing;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep;

internal static class BasinFinder
{
    /// <summary>
    /// elevationMap holds width*height values indexed as y * width + x, and cells equal to
    /// nullValue never start a search.
    /// </summary>
    public static ConcurrentBag<Basin> DetectBasins(float[] elevationMap, int width, int height, float nullValue)
    {
        ConcurrentBag<Basin> basins = new();
        // Shared by all rows without locking, so a basin can be found more than once by different
        // rows; globalVisited only skips work, and only the search started at the basin's first
        // cell in row-major order adds it.
        bool[,] globalVisited = new bool[height, width];

        Parallel.For(0, height, y =>
        {
            // Each row gets its own visited grid so that searches in parallel rows do not mark
            // each other's cells.
            bool[,] localVisited = new bool[height, width];
            for (int x = 0; x < width; x++)
            {
                if (globalVisited[y, x])
                    continue;

                int idx = y * width + x;
                if (elevationMap[idx] == nullValue)
                    continue;

                Array.Clear(localVisited);
                if (TryDetectBasin(elevationMap, x, y, width, height, nullValue, localVisited, out var basinMembers, out var basinEdgeMembers)
                    && basinMembers.TrueForAll(p => p.Y > y || (p.Y == y && p.X >= x)))
                {
                    Basin basin = new Basin(elevationMap[idx], new Point(x, y), basinMembers, basinEdgeMembers);
                    basins.Add(basin);
                    foreach (var p in basin.Members)
                    {
                        globalVisited[p.Y, p.X] = true;
                    }
                }
            }
        });

        return basins;
    }

    private static bool TryDetectBasin(float[] map, int startX, int startY, int width, int height,
        float nullValue, bool[,] visited, out List<Point> members, out List<Point> edgeMembers)
    {
        members = new List<Point>();
        edgeMembers = new List<Point>();
        Queue<Point> queue = new();
        queue.Enqueue(new Point(startX, startY));
        members.Add(new Point(startX, startY));
        int startIdx = startY * width + startX;
        // Only cells exactly equal to this float join the patch, so a nearly equal value counts as
        // a lower or higher neighbour.
        float flatValue = map[startIdx];
        bool isBasin = true;
        bool reachesBoundary = false;

        visited[startY, startX] = true;

        while (queue.Count > 0)
        {
            var p = queue.Dequeue();
            int cx = p.X, cy = p.Y;

            for (int dx = -1; dx <= 1; dx++)
            {
                for (int dy = -1; dy <= 1; dy++)
                {
                    if (dx == 0 && dy == 0) continue;

                    int nx = cx + dx;
                    int ny = cy + dy;

                    if (nx < 0 || nx >= width || ny < 0 || ny >= height)
                    {
                        reachesBoundary = true;
                        continue;
                    }

                    if (visited[ny, nx])
                        continue;

                    int nIdx = ny * width + nx;
                    float nVal = map[nIdx];

                    if (nVal == flatValue)
                    {
                        queue.Enqueue(new Point(nx, ny));
                        members.Add(new Point(nx, ny));
                    }
                    else if (nVal < flatValue)
                    {
                        isBasin = false;
                    }
                    else if (nVal == nullValue)
                    {
                        // A null cell next to the patch counts like the raster border. A null
                        // below flatValue is caught first by the lower branch, which also rejects
                        // the patch.
                        reachesBoundary = true;
                    }
                    else
                    {
                        edgeMembers.Add(new Point(nx, ny));
                    }
                    // Every neighbour that is examined is marked, so each cell is judged once per
                    // search and edgeMembers has no duplicates.
                    visited[ny, nx] = true;
                }
            }
        }

        // Example: in a 3x3 grid of 5s with a 3 in the centre, the centre has eight higher
        // neighbours and returns true. A corner 5 touches the border and returns false.
        if (reachesBoundary)
        {
            isBasin = false;
        }

        return isBasin;
    }
}

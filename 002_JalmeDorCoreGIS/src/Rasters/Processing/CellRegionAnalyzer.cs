/*
 * Flood-fills the four-connected region of equal values around a start cell. It reports the
 * region's cell indices, the region cells that touch a differing non-empty value, a count of each
 * such neighbouring value, and the region's bounds. Visited cells are marked by overwriting them
 * with the mask value in the raster itself, so a masked cell is never revisited or counted as a
 * neighbour. Aggregators runs it on a clone, where masks persist, to skip regions already handled,
 * then on the live raster to gather statistics.
 */
using System.Drawing;
using CropRecordsPCL;
using CropRecordsPCL.Models.Rasters;
using JalmeDor.Core.GIS.Rasters.Semantics;

namespace JalmeDor.Core.GIS.Rasters.Processing;

/// <summary>
/// Contains methods that analyze contiguous regions in rasters.
/// </summary>
public static class CellRegionAnalyzer
{
    // Directions for moving to adjacent cells
    private static readonly Point[] _directions = [new (-1, 0), new (1, 0), new (0, -1), new (0, 1)];

    /// <summary>
    /// Analyzes a contiguous cell regions of a raster.
    /// </summary>
    /// <param name="location"></param>
    /// <param name="raster"></param>
    /// <param name="maskValue"></param>
    /// <param name="applyMaskValue"></param>
    /// <returns></returns>
    public static CellRegionAnalysisResult<T> AnalyzeCellRegion<T>(Point location, Raster<T> raster, T maskValue,
        bool applyMaskValue = true)
        where T : IEquatable<T>
    {
        // Seeding with the extreme int corners gives a fillRegion whose Min and Max span every
        // int, so only the raster's own edges limit the search in the overload below.
        CRBoundsPoint bounds = new ();
        bounds.AddPoint(new Point(int.MinValue, int.MinValue));
        bounds.AddPoint(new Point(int.MaxValue, int.MaxValue));

        return AnalyzeCellRegion(location, raster, bounds, maskValue, applyMaskValue);
    }

    /// <summary>
    /// Analyzes a contiguous cell regions of a raster.
    /// </summary>
    /// <param name="location"></param>
    /// <param name="raster"></param>
    /// <param name="fillRegion"></param>
    /// <param name="maskValue"></param>
    /// <param name="applyMaskValue"></param>
    /// <returns></returns>
    public static CellRegionAnalysisResult<T> AnalyzeCellRegion<T>(Point location, Raster<T> raster,
        CRBoundsPoint fillRegion, T maskValue, bool applyMaskValue = true)
        where T : IEquatable<T>
    {
        CRBoundsPoint bounds = new ();
        Dictionary<T, int> neighborValuesDistribution = [];
        List<int> cellIDs = [];
        HashSet<int> edgeCellIDs = [];
        Queue<Point> queue = new ();

        // Cells are stored row-major as Y * Width + X, so location (3, 2) in a 10-wide raster is
        // index 23.
        int index = (location.Y * raster.Width) + location.X;
        T cellValue = raster.Cells[index];

        // A start cell already holding the mask yields a result with zero CellIDs, which the
        // Aggregators loops use to skip regions visited earlier.
        if (cellValue.Equals(maskValue))
        {
            return new (cellValue, cellIDs, edgeCellIDs, neighborValuesDistribution, bounds);
        }

        // The start cell is masked before the loop so no neighbour can re-add it; later cells are
        // masked as they are enqueued, which keeps each index in CellIDs once.
        raster.Cells[index] = maskValue;
        queue.Enqueue(location);
        cellIDs.Add(index);
        bounds.AddPoint(location);

        while (queue.Count > 0)
        {
            Point currentLocation = queue.Dequeue();

            foreach (var direction in _directions)
            {
                var adjacentLocation = new Point(currentLocation.X + direction.X, currentLocation.Y + direction.Y);

                // Neighbours outside fillRegion are dropped without touching the raster, so they
                // count neither as region cells nor as edges.
                if (adjacentLocation.X < fillRegion.Min.X || adjacentLocation.X > fillRegion.Max.X ||
                    adjacentLocation.Y < fillRegion.Min.Y || adjacentLocation.Y > fillRegion.Max.Y)
                {
                    continue;
                }

                EnqueueNextCell(currentLocation, adjacentLocation, raster,
                    maskValue, queue, cellValue, cellIDs, edgeCellIDs, neighborValuesDistribution,
                    bounds);
            }
        }

        // Writing cellValue back undoes only the masking; the returned lists, counts and bounds
        // are unaffected.
        if (!applyMaskValue)
        {
            foreach (int cellID in cellIDs)
            {
                raster.Cells[cellID] = cellValue;
            }
        }

        return new (cellValue, cellIDs, edgeCellIDs, neighborValuesDistribution, bounds);
    }

    /// <summary>
    /// Evaluates a neighboring cell for inclusion in a region.
    /// </summary>
    private static void EnqueueNextCell<T>(Point currentLocation,
        Point adjacentLocation, Raster<T> raster,
        T maskValue, Queue<Point> queue, T targetValue, List<int> cellIDs, HashSet<int> edgeCellIDs,
        Dictionary<T, int> neighborValuesDistribution, CRBoundsPoint bounds)
        where T : IEquatable<T>
    {
        Func<T, bool> isEmpty = EmptyCheck<T>.IsEmpty;

        // Positions off the raster are ignored, so the raster border alone never makes a cell an
        // edge cell.
        if (adjacentLocation.X < 0 || adjacentLocation.X >= raster.Width ||
            adjacentLocation.Y < 0 || adjacentLocation.Y >= raster.Height)
        {
            return;
        }

        int adjacentIndex = adjacentLocation.Y * raster.Width + adjacentLocation.X;
        int currentIndex = (currentLocation.Y * raster.Width) + currentLocation.X;

        T neighborValue = raster.Cells[adjacentIndex];

        if (neighborValue.Equals(targetValue))
        {
            raster.Cells[adjacentIndex] = maskValue;
            cellIDs.Add(adjacentIndex);
            bounds.AddPoint(adjacentLocation);
            queue.Enqueue(adjacentLocation);
        }
        else if (!neighborValue.Equals(maskValue) && isEmpty(neighborValue) is false)
        {
            // A differing neighbour is tallied once per contact: a region cell with value B on two
            // sides adds 2 to B's count but enters edgeCellIDs once, since that is a set.
            if (!neighborValuesDistribution.ContainsKey(neighborValue))
            {
                neighborValuesDistribution[neighborValue] = default;
            }

            neighborValuesDistribution[neighborValue]++;
            edgeCellIDs.Add(currentIndex);
        }
    }

    /// <summary>
    /// The result of analyzing a cell region in a raster.
    /// </summary>
    /// <param name="Value"></param>
    /// <param name="CellIDs"></param>
    /// <param name="EdgeCellIDs"></param>
    /// <param name="NeighborValuesDistribution"></param>
    /// <param name="Bounds"></param>
    /// <typeparam name="T"></typeparam>
    public record CellRegionAnalysisResult<T>(T Value, List<int> CellIDs, HashSet<int> EdgeCellIDs,
        Dictionary<T, int> NeighborValuesDistribution, CRBoundsPoint Bounds);
}

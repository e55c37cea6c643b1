/*
 * Groups cells into connected areas of equal classification with a four-neighbour flood fill, then
 * counts where cells flow. The fill gives each area a region ID from 1 upward and writes 0 for
 * invalid cells. The transition pass reads that region map, so it must run after the fill. For
 * each cell it follows the cell's one-step D8 offset and tallies (source, target) region pairs,
 * including pairs where both regions are the same. CreateFlowSummary then groups these tallies by
 * source region.
 */
using JalmeDor.Core.GIS.Contracts;
using JalmeDor.Core.GIS.Models.Rasters;

namespace JalmeDor.Core.GIS.WaterFlow;

public class RegionTransitionAnalyzer
{
    /// <summary>
    /// Only four neighbours are used, so same-class cells that touch only diagonally become
    /// separate regions, even though flow is traced in eight directions.
    /// </summary>
    private static readonly (int X, int Y)[] FloodFillDirections = new[]
    {
        (0, -1),  // N (North)
        (0, 1),   // S (South)
        (1, 0),   // E (East)
        (-1, 0)   // W (West)
    };

    /// <summary>
    /// The directions raster is read at the same x, y as the region map, so it must be at least as
    /// large.
    /// </summary>
    public (Dictionary<int, Region<T>> Regions, GeoRaster<int> RegionMap, Dictionary<(int FromRegion, int ToRegion), int> Transitions) AnalyzeRegionsAndTransitions<T>(
        GeoRaster<T> regions, GeoRaster<uint> directions) where T : IBoundedSentinelValue<T>
    {
        // Step 1: Perform flood fill to identify regions
        var (regionMap, regionInfo) = FloodFillRegions(regions);

        // Step 2: Calculate inter-region flows
        var transitions = AnalyzeTransitions(regionMap, directions, regionInfo);

        return (regionInfo, regionMap, transitions);
    }

    public static List<RegionFlowSummary<T>> CreateFlowSummary<T>(Dictionary<(int FromRegion, int ToRegion), int> transitions, Dictionary<int, Region<T>> regions)
    {
        var summary = new List<RegionFlowSummary<T>>();
        
        // Groups come out in ascending source ID order. Every ID in the transitions must exist in
        // regions, or the dictionary lookup throws KeyNotFoundException.
        foreach (var fromRegionGroup in transitions.GroupBy(t => t.Key.FromRegion).OrderBy(g => g.Key))
        {
            var fromRegionID = fromRegionGroup.Key;
            var fromRegion = regions[fromRegionID];
            
            var flows = fromRegionGroup.Select(t => new RegionFlow<T>
            {
                ToRegionID = t.Key.ToRegion,
                ToRegion = regions[t.Key.ToRegion],
                CellCount = t.Value
            }).OrderByDescending(f => f.CellCount).ToList();
            
            var summaryItem = new RegionFlowSummary<T>
            {
                RegionID = fromRegionID,
                Region = fromRegion,
                OutgoingFlows = flows,
                TotalOutgoingCells = flows.Sum(f => f.CellCount)
            };
            
            summary.Add(summaryItem);
        }
        
        return summary;
    }

    public (GeoRaster<int> RegionMap, Dictionary<int, Region<T>> RegionInfo) FloodFillRegions<T>(
        GeoRaster<T> originalRegions) where T : IBoundedSentinelValue<T>
    {
        int width = originalRegions.Raster.Width;
        int height = originalRegions.Raster.Height;
        var resultMap = new GeoRaster<int>(width, height, originalRegions.LatitudeNorth, originalRegions.LatitudeSouth, originalRegions.LongitudeWest, originalRegions.LongitudeEast);
        var regionInfo = new Dictionary<int, Region<T>>();

        // The visited array is shared by every fill, so each cell is claimed by exactly one region
        // or marked invalid.
        var visited = new bool[width, height];
        // IDs start at 1 because 0 marks invalid cells in the result map.
        int currentRegionID = 1;

        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                if (!visited[x, y])
                {
                    T landClassification = originalRegions.Raster[x, y];
                    if (!landClassification.IsValid)
                    {
                        resultMap.Raster[x, y] = 0; // Unclassified/invalid
                        visited[x, y] = true;
                        continue; // Skip flood fill for invalid cells
                    }

                    // Cells are scanned row by row. For a single row A A B A this gives region 1
                    // (two A cells), region 2 (B) and region 3 (the last A), because that A is not
                    // four-connected to the first two.
                    int cellCount = FloodFill(originalRegions, resultMap, visited, x, y, landClassification, currentRegionID);

                    // Store the region information
                    regionInfo[currentRegionID] = new Region<T>(landClassification, currentRegionID) { CellCount = cellCount };
                    currentRegionID++;
                }
            }
        }

        return (resultMap, regionInfo);
    }

    private int FloodFill<T>(
        GeoRaster<T> originalRegions,
        GeoRaster<int> regionMap,
        bool[,] visited,
        int startX,
        int startY,
        T targetLandClassification,
        int regionID)
        where T : IBoundedSentinelValue<T>
    {
        // An explicit stack avoids deep recursion on large regions. Neighbours are pushed without
        // checks and filtered when popped.
        var stack = new Stack<(int X, int Y)>();
        stack.Push((startX, startY));
        int cellCount = 0;

        while (stack.Count > 0)
        {
            var (x, y) = stack.Pop();

            // Check boundaries
            if (x < 0 || x >= originalRegions.Raster.Width || y < 0 || y >= originalRegions.Raster.Height)
                continue;

            // Check if already visited
            if (visited[x, y])
                continue;

            // Check if the pixel has the target land classification (not borders)
            T currentLandClassification = originalRegions.Raster[x, y];
            // Membership depends on T's Equals, through the default equality comparer.
            if (!EqualityComparer<T>.Default.Equals(currentLandClassification, targetLandClassification))
                continue;

            // Mark as visited and assign to current region
            visited[x, y] = true;
            regionMap.Raster[x, y] = regionID;
            cellCount++;

            // Add neighbors to stack (4-way: N, S, E, W)
            foreach (var (dx, dy) in FloodFillDirections)
            {
                // A cell can be pushed several times, but the visited check on pop ensures it is
                // counted only once.
                stack.Push((x + dx, y + dy));
            }
        }

        return cellCount;
    }

    private Dictionary<(int FromRegion, int ToRegion), int> AnalyzeTransitions<T>(
        GeoRaster<int> regionMap,
        GeoRaster<uint> directions,
        Dictionary<int, Region<T>> regions)
    {
        var transitions = new Dictionary<(int, int), int>();

        for (int y = 0; y < regionMap.Raster.Height; y++)
        {
            for (int x = 0; x < regionMap.Raster.Width; x++)
            {
                var sourceRegion = regionMap.Raster[x, y];
                if (sourceRegion == 0) continue; // Skip invalid regions

                // Find where this cell flows to directly
                var direction = directions.Raster[x, y];
                // Code 0 has to be filtered here, because GetD8Offset subtracts one from an
                // unsigned value.
                if (direction == 0) continue; // Skip flat cells

                // Code 5 gives (0, 0), so that cell targets itself and is counted as a pair of its
                // own region.
                var (dx, dy) = D8DirectionFinder.GetD8Offset(direction);

                int targetX = x + dx;
                // Worked example: code 2 at (4, 4) gives offset (0, 1), so the target is (4, 5).
                int targetY = y + dy;


                // Check if flow goes outside raster bounds
                if (targetX < 0 || targetX >= regionMap.Raster.Width ||
                    targetY < 0 || targetY >= regionMap.Raster.Height)
                {
                    // Flow that leaves the grid is dropped and does not appear in any tally.
                    continue; // Flow goes outside raster, not a transition we can track
                }

                int targetRegion = regionMap.Raster[targetX, targetY];
                if (targetRegion == 0) continue; // Flow goes to invalid region
                
                // The pair is kept even when source and target are the same region, so
                // within-region flow is counted too.
                var pair = (sourceRegion, targetRegion);

                if (transitions.ContainsKey(pair))
                    transitions[pair]++;
                else
                    transitions[pair] = 1;
            }
        }

        return transitions;
    }
}

/// <summary>
/// Holds a region's classification value and ID. CellCount stays 0 until FloodFillRegions sets it
/// from the fill result.
/// </summary>
public class Region<T>
{
    public T Key { get; }
    public int RegionID { get; }
    public int CellCount { get; set; }

    public Region(T key, int regionID)
    {
        Key = key;
        RegionID = regionID;
        CellCount = 0;
    }

    public override string ToString()
    {
        return $"Region {RegionID}: {Key} - Cells: {CellCount}";
    }
}

/// <summary>
/// One tallied destination of a source region, with the number of cells whose direct flow lands in
/// it.
/// </summary>
public class RegionFlow<T>
{
    public int ToRegionID { get; set; }
    public Region<T> ToRegion { get; set; } = null!;
    public int CellCount { get; set; }
}

/// <summary>
/// Per-source totals; TotalOutgoingCells is the sum of the CellCount values in OutgoingFlows.
/// </summary>
public class RegionFlowSummary<T>
{
    public int RegionID { get; set; }
    public Region<T> Region { get; set; } = null!;
    public int TotalOutgoingCells { get; set; }
    public List<RegionFlow<T>> OutgoingFlows { get; set; } = new();
}

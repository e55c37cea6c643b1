using System.Drawing;
using CropRecordsPCL.Models.Rasters;
using JalmeDor.Core.GIS.Models.QualeVexshed;

namespace JalmeDor.Core.GIS.Rasters.Processing;

/// <summary>
/// Contains CellRegionAnalyzer methods that aggregate a raster using various techniques.
/// </summary>
public static class Aggregators
{
    /// <summary>
    /// Aggregates lower grain watershed regions into larger watersheds in an input raster,
    /// sliver regions take the most common neighboring value within the same zone.
    /// </summary>
    /// <param name="raster"></param>
    /// <param name="maskValue"></param>
    /// <param name="perimeterToAreaThreshold"></param>
    public static void AggregateWatershedRegions(Raster<QualeVexshedCell> raster, QualeVexshedCell maskValue, double perimeterToAreaThreshold = default)
    {
        // The clone is only used to mark regions already visited: analysing it masks the whole
        // region, so later cells of the same region find the mask and are skipped.
        Raster<QualeVexshedCell> clone = raster.Clone();

        for (int Y = 0; Y < raster.Height; Y++)
        {
            for (int X = 0; X < raster.Width; X++)
            {
                var location = new Point(X, Y);

                QualeVexshedCell originalCellValue = raster.Cells[(Y * raster.Width) + X];

                if (!originalCellValue.IsValid)
                {
                    continue;
                }

                CellRegionAnalyzer.CellRegionAnalysisResult<QualeVexshedCell> result =
                    CellRegionAnalyzer.AnalyzeCellRegion(location, clone, maskValue);

                // An empty result means this cell's region was already masked in the clone from an
                // earlier start cell.
                if (result.CellIDs.Count == default)
                {
                    continue;
                }

                // A second pass on the live raster collects edges and neighbour counts against
                // values already merged earlier in the scan.
                result = CellRegionAnalyzer.AnalyzeCellRegion(location, raster, maskValue);

                // A threshold of zero turns sliver merging off, for example 12 edge cells over 10
                // cells gives 1.2, a sliver when the threshold is 1.0.
                bool isSliver = perimeterToAreaThreshold != default
                    && result.CellIDs.Count > 0
                    && IsSliver(result.EdgeCellIDs.Count, result.CellIDs.Count, perimeterToAreaThreshold);

                // Takes the neighbour with the most contacts whose ZoneID matches, keeping the
                // original value when no same-zone neighbour exists.
                QualeVexshedCell updateValue = isSliver switch
                {
                    true =>
                        result.NeighborValuesDistribution
                            .OrderByDescending(c => c.Value).ToList()
                            .FirstOrDefault(c => c.Key.ZoneID == originalCellValue.ZoneID)
                            .Key is QualeVexshedCell cell && cell != default
                                ? cell
                                : originalCellValue,
                    false =>
                        originalCellValue
                };

                // Filling replaces the mask left by the analysis, so the region always gets a real
                // value back even when it is not a sliver.
                CellRegionFiller.FloodFillRegion(location, raster, updateValue);
            }
        }
    }

    /// <summary>
    /// Aggregates samller partitioned polygon regions into larger partitioned polygon regions in an input raster,
    /// sliver regions take the most common neighboring value within the same zone
    /// when it borders enough of the region's edge.
    /// </summary>
    /// <param name="raster"></param>
    /// <param name="maskValue"></param>
    /// <param name="perimeterToAreaThreshold"></param>
    public static void ReAggregatePartitionedSwatPolygons(Raster<QualeVexshedCell> raster,
        QualeVexshedCell maskValue, double perimeterToAreaThreshold = default)
    {
        // The clone only tracks visited regions, and masking it stops each region from being
        // processed more than once.
        Raster<QualeVexshedCell> clone = raster.Clone();

        for (int Y = 0; Y < raster.Height; Y++)
        {
            for (int X = 0; X < raster.Width; X++)
            {
                var location = new Point(X, Y);

                var originalCellValue = raster.Cells[(Y * raster.Width) + X];

                if (!originalCellValue.IsValid)
                {
                    continue;
                }

                CellRegionAnalyzer.CellRegionAnalysisResult<QualeVexshedCell> result =
                    CellRegionAnalyzer.AnalyzeCellRegion(location, clone, maskValue);

                if (result.CellIDs.Count == default)
                {
                    continue;
                }

                result = CellRegionAnalyzer.AnalyzeCellRegion(location, raster, maskValue);

                // Unlike AggregateWatershedRegions there is no empty-region guard here, because
                // the early continue already rules out a zero cell count.
                bool isSliver = perimeterToAreaThreshold != default
                   && IsSliver(result.EdgeCellIDs.Count, result.CellIDs.Count, perimeterToAreaThreshold);

                var mostCommonNeighborColorsDescending = result.NeighborValuesDistribution
                    .OrderByDescending(c => c.Value)
                    .ToList();

                // The IsValid false branch cannot be reached, since invalid cells were skipped
                // above.
                QualeVexshedCell updateValue =
                    originalCellValue.IsValid switch
                    {
                        false => GetUpdateValueForLower16BitsZero(mostCommonNeighborColorsDescending),

                        true when isSliver is true => mostCommonNeighborColorsDescending
                            .FirstOrDefault(c => c.Key.ZoneID == originalCellValue.ZoneID) is var
                            mostCommonInSameZone && mostCommonInSameZone.Key != default
                                ? perimeterToAreaThreshold == 0 || mostCommonInSameZone.Value /
                                    (double)result.EdgeCellIDs.Count > .33
                                    ? mostCommonInSameZone.Key
                                    : originalCellValue
                                : originalCellValue,

                        true =>
                            originalCellValue
                    };

                // Refills the masked region, either with its own value or with the chosen
                // neighbour.
                CellRegionFiller.FloodFillRegion(location, raster, updateValue);
            }
        }
    }

    /// <summary>
    /// Gets the QualeVexshedCell to use as the update value for the zero value in water1 polygons.
    /// </summary>
    /// <param name="mostCommonNeighborColorsDescending"></param>
    /// <returns></returns>
    private static QualeVexshedCell GetUpdateValueForLower16BitsZero(
        List<KeyValuePair<QualeVexshedCell, int>> mostCommonNeighborColorsDescending)
    {
        // Prefers the most common neighbour with a valid WatershedID and falls back to the most
        // common one overall.
        var updateValue = mostCommonNeighborColorsDescending.FirstOrDefault(c =>
                c.Key.WatershedID.IsValid)
            .Key;

        if (updateValue == default)
        {
            // First throws when the list is empty, so the caller needs at least one neighbour.
            updateValue = mostCommonNeighborColorsDescending.First().Key;
        }

        return updateValue;
    }

    /// <summary>
    /// Checks to see if a region is a sliver.
    /// </summary>
    /// <param name="perimeterEdgeCount"></param>
    /// <param name="cellCount"></param>
    /// <param name="perimeterToAreaThreshold"></param>
    /// <returns></returns>
    private static bool IsSliver(int perimeterEdgeCount, int cellCount, double perimeterToAreaThreshold) =>
        perimeterEdgeCount / (double)cellCount > perimeterToAreaThreshold;
}

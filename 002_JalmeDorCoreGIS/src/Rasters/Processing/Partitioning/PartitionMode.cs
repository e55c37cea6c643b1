/*
 * Names the three partitioning strategies: k-means, puzzle and flow.
 */
namespace JalmeDor.Core.GIS.Rasters.Processing.Partitioning;

public enum PartitionMode
{
    KMeans,
    Puzzle,
    Flow
}

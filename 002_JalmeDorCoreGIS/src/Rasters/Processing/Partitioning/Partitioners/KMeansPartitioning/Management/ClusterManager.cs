/*
 * An internal static class with no members, in the k-means partitioning management namespace.
 */
using JalmeDor.Core.GIS.Contracts;

namespace JalmeDor.Core.GIS.Rasters.Processing.Partitioning.Partitioners.KMeansPartitioning.Management;

internal static class ClusterManager
{
}

/*
 * Partitions one polygon of a raster in place, either by a single flood fill or by a K-means
 * pipeline. The pipeline's steps share the raster, the data points and the cluster predictions,
 * and run in a fixed order. It ends with a pass that turns work unit IDs into partition IDs, so
 * that pass has to stay last.
 */
using System.Drawing;
using CropRecordsPCL.Models.Rasters;
using Microsoft.ML;
using JalmeDor.Core.GIS.Contracts;
using JalmeDor.Core.GIS.KMeans;
using JalmeDor.Core.GIS.Rasters.Processing.Partitioning.Partitioners.KMeansPartitioning.Analysis;
using JalmeDor.Core.GIS.Rasters.Processing.Partitioning.Partitioners.KMeansPartitioning.Management;

namespace JalmeDor.Core.GIS.Rasters.Processing.Partitioning.Partitioners.KMeansPartitioning.Processing
{
    internal static class KMeansProcessor
    {
        public static void ProcessPolygon<T>(
           Raster<SpatialPartitioningCell<T>> partitionedRaster,
           RasterPolygonKMeansTarget<T> polygon,
           int polygonID,
           MLContext mlContext)
           where T : struct, IEquatable<T>, IBoundedSentinelValue<T>
        {
            var pointInPolygon = polygon.PointInPolygon;
            var clusterCount = polygon.ClusterCount;

            // A single cluster skips clustering: the fill writes partition ID 1 and work unit 0
            // directly, so no later conversion is needed. The fill spreads only through
            // 4-connected cells equal to the cell under the truncated point, and does nothing if
            // that cell already equals the new cell.
            if (clusterCount == 1)
            {
                var cell = new SpatialPartitioningCell<T>(polygon.PolygonKey, (uint)polygonID, 1, 0);
                CellRegionFiller.FloodFillRegion(new Point((int)pointInPolygon.X, (int)pointInPolygon.Y), partitionedRaster, cell);
                return;
            }

            // Get data points and perform clustering
            var dataPoints = DataPointsUtilities.GetDataPoints(partitionedRaster, polygon, pointInPolygon);
            var clusters = KMeansUtilities.GetClusters(clusterCount, mlContext, dataPoints);

            ClusterManager.ApplyClusterKeys(partitionedRaster, dataPoints, clusters.predictions, (uint)polygonID);
            var largestClusters = ClusterManager.MaskClusters(partitionedRaster, dataPoints, clusters.predictions, (uint)polygonID);
            ClusterManager.ReapplyClusterKeysToLargestContiguousClusters(
                partitionedRaster, dataPoints, clusters.predictions, largestClusters, (uint)polygonID);

            ClusterAnalyzer.RepairNonContiguousClusters<T>(partitionedRaster, dataPoints, clusters.predictions, (uint)polygonID);

            // Move each processed cell's work unit ID into its partition ID
            ClusterAnalyzer.SetParitionCellValue(partitionedRaster, polygon);
        }
    }
}

using CropRecordsPCL.Models.Rasters;
using Microsoft.ML;
using NetTopologySuite.Features;
using JalmeDor.Core.GIS.Contracts;
using JalmeDor.Core.GIS.KMeans;
using JalmeDor.Core.GIS.NTS;
using JalmeDor.Core.GIS.Rasters.Processing.MapCreators;
using JalmeDor.Core.GIS.Rasters.Processing.MapCreators.FeatureSchemaProviders;
using JalmeDor.Core.GIS.Rasters.Processing.Partitioning.Partitioners.KMeansPartitioning.Processing;

namespace JalmeDor.Core.GIS.Rasters.Processing.Partitioning.Partitioners.KMeansPartitioning
{
    /// <summary>
    /// Provides methods for partitioning rasters using the KMeans clustering algorithm.
    /// </summary>
    public static class KMeansPartitioner
    {
        /// <summary>
        /// Creates a partitioned raster map using the KMeans algorithm.
        /// </summary>
        /// <typeparam name="T">The type of data in the raster cells.</typeparam>
        /// <param name="raster">The raster to partition.</param>
        /// <param name="feature">The feature representing the polygon for partitioning.</param>
        /// <param name="clusterCount">The number of clusters to use in KMeans partitioning.</param>
        /// <returns>A partitioned raster.</returns>
        public static Raster<SpatialPartitioningCell<T>> CreatePartitionedMapViaKMeans<T>(
            Raster<SpatialPartitioningCell<T>> raster,
            IFeature feature,
            double clusterCount)
            where T : struct, IEquatable<T>, IBoundedSentinelValue<T>
        {
            // The cluster count is rounded to the nearest integer; for example, 2.5 rounds to 2
            // under banker's rounding.
            var polygons = PolygonPartitionUtilities.PreparePolygonPartitions(raster, [feature], (int)Math.Round(clusterCount));
            return CreatePartitionedRasterViaKMeans(raster, polygons);
        }

        /// <summary>
        /// Creates a partitioned raster using the KMeans algorithm across multiple smaller polygons.
        /// </summary>
        public static Raster<SpatialPartitioningCell<T>> CreatePartitionedRasterViaKMeans<T>(
             Raster<SpatialPartitioningCell<T>> raster,
             List<RasterPolygonKMeansTarget<T>> polygons)
             where T : struct, IEquatable<T>, IBoundedSentinelValue<T>
        {
            // The polygons write into a clone, and later ones see the earlier polygons' results.
            var partitionedRaster = raster.Clone();
            // A fixed seed makes the clustering repeatable from run to run.
            var mlContext = new MLContext(seed: 0);
            
            // Process each polygon individually
            for (int i = 0; i < polygons.Count; i++)
            {
                // The list index becomes the polygon ID stored in each written cell.
                var polygon = polygons[i]; // Each polygon might be a part of the same region
                
                // Process this portion of the region
                KMeansProcessor.ProcessPolygon(partitionedRaster, polygon, i, mlContext);
            }
            
            return partitionedRaster;
        }
    }
}

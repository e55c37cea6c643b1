using CropRecordsPCL;
using CropRecordsPCL.Models.Rasters;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using JalmeDor.Core.GIS.Contracts;
using JalmeDor.Core.GIS.KMeans;
using JalmeDor.Core.GIS.NTS;
using JalmeDor.Core.GIS.Rasters.Processing.MapCreators.FeatureSchemaProviders;
using JalmeDor.Core.GIS.Rasters.Processing.Partitioning.Partitioners.InjectionPartioning;
using JalmeDor.Core.GIS.Rasters.Processing.Partitioning.Partitioners.KMeansPartitioning;
using JalmeDor.Core.GIS.Models.Rasters;
using JalmeDor.Core.GIS.Rasters.Vectorization;

namespace JalmeDor.Core.GIS.Rasters.Processing.Partitioning
{
    /// <summary>
    /// Provides methods to create partitioned GeoRaster instances based on various algorithms.
    /// </summary>
    public static class GeoRasterPartitioners
    {
        /// <summary>
        /// Standard hectares per sample partition.
        /// </summary>
        public const int StandardHectaresPerSamplePartition = 1;

        /// <summary>
        /// Meters per hectare side.
        /// </summary>
        private const int MetersPerHectareSide = 100;

        /// <summary>
        /// Creates a partitioned GeoRaster from the source GeoRaster based on the specified hectares per sample and partition mode.
        /// </summary>
        /// <typeparam name="T">The type of the values in the raster cells.</typeparam>
        /// <param name="sourceGeoRaster">The source GeoRaster to partition.</param>
        /// <param name="hectaresPerSample">The number of hectares per sample partition.</param>
        /// <param name="partitionMode">The partitioning mode to use.</param>
        /// <returns>A new GeoRaster with partitioned cells.</returns>
        public static GeoRaster<SpatialPartitioningCell<T>> CreatePartitionedGeoRaster<T>(
            GeoRaster<SpatialPartitioningCell<T>> sourceGeoRaster,
            double hectaresPerSample,
            PartitionMode partitionMode)
            where T : struct, IEquatable<T>, IBoundedSentinelValue<T>
        {
            // All work happens on a clone, so the source raster is never changed.
            Raster<SpatialPartitioningCell<T>> rasterClone = sourceGeoRaster.Raster.Clone();
            CellBowtieRepairer.RepairBowties(rasterClone);
            List<IFeature> source = GISFeatureTranslators.GetNTSFeatureList(RasterPolygonizer.PolygonizeCellTransformed(sourceGeoRaster, new PartitionedCellCustomFeatureSchemaProvider<T>("Key")));
            // The sorted list is discarded, so the source keeps its original order.
            source.OrderByDescending((IFeature x) => x.Geometry.Area).ToList();
            // Each cell's size in map units; the raster is Width by Height cells.
            var targetWidth = (sourceGeoRaster.LongitudeEast - sourceGeoRaster.LongitudeWest) / sourceGeoRaster.Raster.Width;
            var targetHeight = (sourceGeoRaster.LatitudeNorth - sourceGeoRaster.LatitudeSouth) / sourceGeoRaster.Raster.Height;
            var tileDivisor = new SRVectorD2(targetWidth, targetHeight);

            // A sample square's side is sqrt(hectares) * 100 m, divided by the cell width to give
            // a width in cells. For example, 4 ha at 10 m cells gives 20 m / 10 * 100 = 200 / 10 =
            // 20 cells.
            var idealWidthHectaresPerSampleInDegrees = Math.Sqrt(hectaresPerSample) * MetersPerHectareSide / tileDivisor.X;

            var polygons = PolygonPartitionUtilities.PreparePolygonPartitions(rasterClone, source, idealWidthHectaresPerSampleInDegrees);
            Raster<SpatialPartitioningCell<T>> targetRaster;

            // AlphaTest clusters with KMeans; every other mode grows zones by injection.
            if (partitionMode == PartitionMode.AlphaTest)
            {
                targetRaster = KMeansPartitioner.CreatePartitionedRasterViaKMeans(rasterClone, polygons);
            }
            else
            {
                targetRaster = InjectionPartitioner.CreatePartitionedRasterMapViaInjections(
                    rasterClone,
                    polygons,
                    idealWidthHectaresPerSampleInDegrees,
                    partitionMode);
            }

            return new GeoRaster<SpatialPartitioningCell<T>>(
                targetRaster,
                sourceGeoRaster.LatitudeNorth,
                sourceGeoRaster.LatitudeSouth,
                sourceGeoRaster.LongitudeWest,
                sourceGeoRaster.LongitudeEast);
        }

        /// <summary>
        /// Creates a partitioned GeoRaster from the source GeoRaster with a specified target number of clusters using KMeans partitioning.
        /// </summary>
        /// <typeparam name="T">The type of the values in the raster cells.</typeparam>
        /// <param name="sourceGeoRaster">The source GeoRaster to partition.</param>
        /// <param name="targetClusters">The target number of clusters for partitioning.</param>
        /// <returns>A new GeoRaster with partitioned cells.</returns>
        public static GeoRaster<SpatialPartitioningCell<T>> CreatePartitionedGeoRaster<T>(
            GeoRaster<SpatialPartitioningCell<T>> sourceGeoRaster,
            double targetClusters)
            where T : struct, IEquatable<T>, IBoundedSentinelValue<T>
        {
            Raster<SpatialPartitioningCell<T>> rasterClone = sourceGeoRaster.Raster.Clone();
            CellBowtieRepairer.RepairBowties(rasterClone);
            List<IFeature> source = GISFeatureTranslators.GetNTSFeatureList(RasterPolygonizer.PolygonizeCellTransformed(sourceGeoRaster, new PartitionedCellCustomFeatureSchemaProvider<T>("Key")));
            // Only the largest polygon is partitioned in this overload, so the source must contain
            // at least one feature.
            var targetRaster = KMeansPartitioner.CreatePartitionedMapViaKMeans(rasterClone, source.OrderByDescending((IFeature x) => x.Geometry.Area).ToList()[0], targetClusters);
            return new GeoRaster<SpatialPartitioningCell<T>>(
                targetRaster,
                sourceGeoRaster.LatitudeNorth,
                sourceGeoRaster.LatitudeSouth,
                sourceGeoRaster.LongitudeWest,
                sourceGeoRaster.LongitudeEast);
        }
    }
}

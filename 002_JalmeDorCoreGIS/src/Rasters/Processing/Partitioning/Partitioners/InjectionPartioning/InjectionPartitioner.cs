using System.Drawing;
using CropRecordsPCL.Models.Rasters;
using JalmeDor.Core.GIS.Contracts;
using JalmeDor.Core.GIS.KMeans;
using JalmeDor.Core.GIS.Rasters.Processing.Partitioning.Partitioners.InjectionPartioning.Processing;

namespace JalmeDor.Core.GIS.Rasters.Processing.Partitioning.Partitioners.InjectionPartioning
{
    /// <summary>
    /// Provides methods for partitioning rasters using an injection-based algorithm.
    /// </summary>
    public static class InjectionPartitioner
    {
        /// <summary>
        /// Creates a partitioned raster using the injection algorithm.
        /// </summary>
        /// <typeparam name="T">The type of data in the raster cells.</typeparam>
        /// <param name="raster">The raster to partition.</param>
        /// <param name="polygons">List of polygons for partitioning.</param>
        /// <param name="sampleWidthInCells">The width of the sample in cells.</param>
        /// <param name="partitionMode">The mode of partitioning to use.</param>
        /// <returns>A partitioned raster.</returns>
        public static Raster<SpatialPartitioningCell<T>> CreatePartitionedRasterMapViaInjections<T>(
            Raster<SpatialPartitioningCell<T>> raster,
            List<RasterPolygonKMeansTarget<T>> polygons,
            double sampleWidthInCells,
            PartitionMode partitionMode)
            where T : struct, IEquatable<T>, IBoundedSentinelValue<T>
        {
            var clone = raster.Clone();

            // Puzzle spaces the splits at a quarter of the sample width; other modes use an
            // eighth. For example, 20 cells gives 5 or 2.5.
            double delta = (partitionMode == PartitionMode.Puzzle) ? sampleWidthInCells / 4 : sampleWidthInCells / 8;

            // The split lists are built once for the whole raster and shared by every polygon.
            int splitCount = 2;
            var horizontalSplits = SpatialSplitGenerator.GetHorizontalSplits(clone, delta, splitCount);
            var verticalSplits = SpatialSplitGenerator.GetVerticalSplits(clone, delta, splitCount);

            for (int i = 0; i < polygons.Count; i++)
            {
                var polygon = polygons[i];
                // Calculate bounds
                var polygonSize = polygon.Bounds.GetSize();
                // Only polygons wider or taller than 1.5 samples are divided. For example, with
                // 20-cell samples the limit is 30 cells.
                if (polygonSize.X > sampleWidthInCells * 1.50 ||
                    polygonSize.Y > sampleWidthInCells * 1.50)
                {
                    ExpansionEngine.PartitionFeature(
                        polygon.Bounds,
                        polygon.PointInPolygon,
                        polygon.PolygonKey,
                        clone,
                        sampleWidthInCells,
                        partitionMode,
                        horizontalSplits,
                        verticalSplits,
                        (uint)i);
                }
                else
                {
                    // Create a new cell
                    var cell = new SpatialPartitioningCell<T>(polygon.PolygonKey, (uint)i, 0, 10);
                    // Smaller polygons become one zone, written with work unit 10 and partition 0.
                    CellRegionFiller.FloodFillRegion(new Point((int)polygon.PointInPolygon.X, (int)polygon.PointInPolygon.Y), clone, cell);
                }
            }

            return clone;
        }
    }
}

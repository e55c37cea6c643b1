using CropRecordsPCL;
using CropRecordsPCL.Models.Rasters;
using NetTopologySuite.Features;
using JalmeDor.Core.GIS.Contracts;
using JalmeDor.Core.GIS.KMeans;
using JalmeDor.Core.GIS.NTS;

namespace JalmeDor.Core.GIS.Rasters.Processing.Partitioning
{
    /// <summary>
    /// Provides utilities for preparing polygon partitions for rasters.
    /// </summary>
    internal static class PolygonPartitionUtilities
    {
        /// <summary>
        /// Prepares a list of RasterPolygonKMeansTarget instances from a given raster and list of features, 
        /// calculating the ideal number of clusters based on a specified sample width in cells.
        /// </summary>
        /// <typeparam name="T">The type of values in the raster cells.</typeparam>
        /// <param name="raster">The raster to process.</param>
        /// <param name="features">List of polygon features to partition.</param>
        /// <param name="sampleWidthInCells">Width of the sample in cells used for calculating the ideal cluster count.</param>
        /// <returns>A list of RasterPolygonKMeansTarget instances for KMeans processing.</returns>
        public static List<RasterPolygonKMeansTarget<T>> PreparePolygonPartitions<T>(Raster<SpatialPartitioningCell<T>> raster, List<IFeature> features, double sampleWidthInCells)
            where T : struct, IEquatable<T>, IBoundedSentinelValue<T>
        {
            // Builds one target per feature, with a cluster count estimated from how many sample
            // squares the feature's cells fill.
            var targetPolygons = new List<RasterPolygonKMeansTarget<T>>();

            // Loop through each feature (polygon) in the list
            foreach (IFeature polygonFeature in features)
            {
                var pointInPolygon = polygonFeature.Geometry.Coordinate;
                // The feature's first coordinate is truncated to a cell, and that cell's key
                // identifies the polygon. Coordinates are taken as cell units.
                int id = ((int)pointInPolygon.Y * raster.Width) + (int)pointInPolygon.X;
                var polygonKey = raster.Cells[id].Key;
                // Retrieve bounds for each polygon
                CRBoundsPoint polygonBounds = FeatureBoundsUtilities.GetFeatureBounds(polygonFeature.Geometry.EnvelopeInternal);

                // Determine the ideal number of clusters based on raster characteristics and sample width
                int idealClusterCount = GetIdealClusterCount(raster, polygonBounds, polygonKey, sampleWidthInCells);

                // Create a new RasterPolygonKMeansTarget instance with the calculated parameters
                var rasterPolygon = new RasterPolygonKMeansTarget<T>(polygonKey, polygonBounds, pointInPolygon, idealClusterCount);

                // Add the prepared target polygon to the list
                targetPolygons.Add(rasterPolygon);
            }

            // Return the list of RasterPolygonKMeansTarget instances
            return targetPolygons;
        }

        /// <summary>
        /// Gives every feature the same fixed cluster count, with no estimate from cell coverage.
        /// </summary>
        public static List<RasterPolygonKMeansTarget<T>> PreparePolygonPartitions<T>(Raster<SpatialPartitioningCell<T>> raster, List<IFeature> features, int clusterCount)
            where T : struct, IEquatable<T>, IBoundedSentinelValue<T>
        {
            var targetPolygons = new List<RasterPolygonKMeansTarget<T>>();

            // Loop through each feature (polygon) in the list
            foreach (IFeature polygonFeature in features)
            {
                var pointInPolygon = polygonFeature.Geometry.Coordinate;
                int id = ((int)pointInPolygon.Y * raster.Width) + (int)pointInPolygon.X;
                var polygonKey = raster.Cells[id].Key;
                // Retrieve bounds for each polygon
                CRBoundsPoint polygonBounds = FeatureBoundsUtilities.GetFeatureBounds(polygonFeature.Geometry.EnvelopeInternal);



                // Create a new RasterPolygonKMeansTarget instance with the calculated parameters
                var rasterPolygon = new RasterPolygonKMeansTarget<T>(polygonKey, polygonBounds, pointInPolygon, clusterCount);

                // Add the prepared target polygon to the list
                targetPolygons.Add(rasterPolygon);
            }

            // Return the list of RasterPolygonKMeansTarget instances
            return targetPolygons;
        }

        /// <summary>
        /// Calculates the ideal number of clusters based on a raster, feature bounds, and sample width.
        /// </summary>
        /// <typeparam name="T">The type of values in the raster cells.</typeparam>
        /// <param name="raster">The raster data.</param>
        /// <param name="polygonBounds">The bounds of the polygon.</param>
        /// <param name="polygonKey">The key of the polygon whose cells are counted.</param>
        /// <param name="sampleWidthInCells">Width of the sample in cells.</param>
        /// <returns>The ideal number of clusters.</returns>
        private static int GetIdealClusterCount<T>(Raster<SpatialPartitioningCell<T>> raster, CRBoundsPoint polygonBounds, T polygonKey, double sampleWidthInCells)
            where T : struct, IEquatable<T>, IBoundedSentinelValue<T>
        {
            // Calculate the actual width and height of the feature bounds
            int xBoundsWidth = polygonBounds.Max.X - polygonBounds.Min.X + 1;
            // The ratio is floored at 1 before rounding, so very small features still get one
            // sample per axis. For example, a width of 50 with a sample width of 20 gives
            // round(2.5) = 2 samples.
            int xSamples = (int)Math.Round(Math.Max(1, xBoundsWidth / sampleWidthInCells));

            int yBoundsHeight = polygonBounds.Max.Y - polygonBounds.Min.Y + 1;
            int ySamples = (int)Math.Round(Math.Max(1, yBoundsHeight / sampleWidthInCells));

            int setClusterCount = 0;

            // A feature no larger than one sample on both axes always yields a single cluster.
            if (xSamples > 1 || ySamples > 1)
            {
                // Calculate how many full cells fit into the sample dimensions
                int sampleXCells = Math.Max(1, xBoundsWidth / xSamples);
                // Integer division can leave leftover rows. The Math.Min clamp below puts them
                // into the last sample rather than going out of range.
                int sampleYCells = Math.Max(1, yBoundsHeight / ySamples);

                int[,] sampleDistribution = new int[xSamples, ySamples];

                // Iterate through the polygon's bounds to populate the sample distribution
                for (int y = polygonBounds.Min.Y; y <= polygonBounds.Max.Y; y++)
                {
                    // For example, a height of 50 with 2 samples gives 25 rows each; the cell at
                    // offset 49 falls in sample 1.
                    int sampleY = Math.Min(ySamples - 1, (y - polygonBounds.Min.Y) / sampleYCells);

                    for (int x = polygonBounds.Min.X; x <= polygonBounds.Max.X; x++)
                    {
                        int sampleX = Math.Min(xSamples - 1, (x - polygonBounds.Min.X) / sampleXCells);

                        // Get the value from the raster cell corresponding to the current (x, y) coordinates
                        int id = (y * raster.Width) + x;

                        SpatialPartitioningCell<T> cell = raster.Cells[id];
                        // Only cells with this polygon's key count, so sample squares of the
                        // bounding box that the shape does not reach add no cluster.
                        if (cell.Key.Equals(polygonKey))
                        {
                            // Increment the cluster count for the current sample
                            sampleDistribution[sampleX, sampleY]++;
                        }
                    }
                }

                for (int y = 0; y < ySamples; y++)
                {
                    for (int x = 0; x < xSamples; x++)
                    {
                        // Increment cluster count if any values were found within the sample
                        if (sampleDistribution[x, y] > 0)
                        {
                            // The count equals the number of non-empty sample squares, so it can
                            // be less than xSamples * ySamples.
                            setClusterCount++;
                        }
                    }
                }
            }
            else
            {
                setClusterCount = 1;
            }


            return setClusterCount;
        }
    }
}

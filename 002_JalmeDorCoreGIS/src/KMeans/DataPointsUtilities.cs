/*
 * Gathers raster cell positions as k-means input points. The first overload flood-fills the region
 * around a given coordinate with the sentinel value, then scans the polygon's inclusive bounding
 * box. Each sentinel cell it finds becomes a point and is overwritten with the polygon's key. The
 * second overload collects every non-empty cell in the whole raster.
 */
using CropRecordsPCL.Models.Rasters;
using NetTopologySuite.Geometries;
using JalmeDor.Core.GIS.Contracts;
using JalmeDor.Core.GIS.Rasters.Processing;
using JalmeDor.Core.GIS.Rasters.Processing.Partitioning;
using System;
using System.Collections.Generic;

namespace JalmeDor.Core.GIS.KMeans
{
    internal static class DataPointsUtilities
    {
        public static List<DataPoint> GetDataPoints<T>(Raster<SpatialPartitioningCell<T>> raster, RasterPolygonKMeansTarget<T> polygon, Coordinate featureCoordinate)
            where T : struct, IEquatable<T>, IBoundedSentinelValue<T>
        {
            // The coordinate is truncated to cell indices, X as the column and Y as the row, so
            // 3.9 becomes 3.
            CellRegionFiller.FloodFillRegion(new System.Drawing.Point((int)featureCoordinate.X, (int)featureCoordinate.Y), raster, SpatialPartitioningCell<T>.SentinelValue);

            var dataPoints = new List<DataPoint>();
            // Bounds are inclusive at both ends, so Min 2 and Max 4 scan rows 2, 3 and 4.
            for (int row = polygon.Bounds.Min.Y; row <= polygon.Bounds.Max.Y; row++)
            {
                for (int column = polygon.Bounds.Min.X; column <= polygon.Bounds.Max.X; column++)
                {
                    // Cells are stored row-major; for example, row 3, column 4 at width 10 is
                    // index 34.
                    var index = row * raster.Width + column;
                    var targetCell = raster.Cells[index];

                    if (targetCell.IsSentinel)
                    {
                        DataPoint dataPoint = new DataPoint() { Features = new[] { (float)column, (float)row } };
                        dataPoints.Add(dataPoint);
                        // Replacing the sentinel with the polygon key means each cell yields at
                        // most one point.
                        raster.Cells[index] = new SpatialPartitioningCell<T>(polygon.PolygonKey, 0, 0, 0);
                    }
                }
            }

            return dataPoints;
        }

        public static List<DataPoint> GetDataPoints<T>(Raster<SpatialPartitioningCell<T>> raster)
            where T : struct, IEquatable<T>, IBoundedSentinelValue<T>
        {
            var dataPoints = new List<DataPoint>();
            for (int row = 0; row < raster.Height; row++)
            {
                var rowOffset = row * raster.Width;
                for (int column = 0; column < raster.Width; column++)
                {
                    var index = rowOffset + column;
                    var targetCell = raster.Cells[index];

                    if (!targetCell.IsEmpty)
                    {
                        DataPoint dataPoint = new DataPoint() { Features = new[] { (float)column, (float)row } };
                        dataPoints.Add(dataPoint);
                    }
                }
            }

            return dataPoints;
        }
    }
}

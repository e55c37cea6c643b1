using System.Drawing;
using CropRecordsPCL;
using CropRecordsPCL.Models.Rasters;

namespace JalmeDor.Core.GIS.Rasters.Processing
{
    /// <summary>
    /// Provides functionalities to fill regions in a raster using the flood fill algorithm.
    /// </summary>
    public static class CellRegionFiller
    {
        // Directions to consider for cells: left, right, up, down
        private static readonly Point[] _directions = new Point[]
        {
            new Point(-1, 0),  // Left
            new Point(1, 0),   // Right
            new Point(0, -1),  // Up
            new Point(0, 1)    // Down
        };

        /// <summary>
        /// Performs a flood fill on a raster starting from a specific location.
        /// </summary>
        /// <typeparam name="T">The type of data contained in the raster.</typeparam>
        /// <param name="location">The initial location for the fill operation.</param>
        /// <param name="raster">The raster to perform the fill on.</param>
        /// <param name="maskValue">The new data value to use for the filled area.</param>
        public static void FloodFillRegion<T>(Point location, Raster<T> raster, T maskValue)
            where T : IEquatable<T>
        {
            // The bounds span the whole int range, so only the raster's own edges stop the fill.
            var allRasterBounds = new CRBoundsPoint();
            allRasterBounds.AddPoint(new Point(int.MinValue, int.MinValue));
            allRasterBounds.AddPoint(new Point(int.MaxValue, int.MaxValue));

            FloodFillRegion(location, raster, allRasterBounds, maskValue);
        }

        /// <summary>
        /// Performs a flood fill on a raster within a specified bounding box, starting from a specific location.
        /// </summary>
        /// <typeparam name="T">The type of data contained in the raster.</typeparam>
        /// <param name="location">The initial location for the fill operation.</param>
        /// <param name="raster">The raster to perform the fill on.</param>
        /// <param name="fillRegion">The minimum and maximum coordinates defining the area to fill.</param>
        /// <param name="maskValue">The new data value to use for the filled area.</param>
        public static void FloodFillRegion<T>(Point location, Raster<T> raster, CRBoundsPoint fillRegion, T maskValue)
            where T : IEquatable<T>
        {
            // Using a Queue for BFS
            Queue<Point> queue = new Queue<Point>();
            // Cells are stored row-major: index = y * Width + x, so (3, 2) on a 10-wide raster is
            // cell 23. The start must lie inside the raster.
            int currentLocationId = (location.Y * raster.Width) + location.X;
            var targetValue = raster.Cells[currentLocationId];

            // Initial check - return if we are trying to mask what is already the mask value.
            if (targetValue.Equals(maskValue))
                return;

            // Change the color of the startPoint and add it to the queue
            raster.Cells[currentLocationId] = maskValue;
            // The start cell is recolored before it is queued, and every neighbour is recolored as
            // it is queued, so no cell enters the queue twice.
            queue.Enqueue(location);

            // Filling is 4-connected, so cells touching only at a corner are never joined to the
            // region.
            while (queue.Count > 0)
            {
                // Retrieve one of the cells that has been changed
                var currentPoint = queue.Dequeue();

                // Go in all allowed directions
                foreach (var direction in _directions)
                {
                    var adjacentLocation = new Point(currentPoint.X + direction.X, currentPoint.Y + direction.Y);

                    // The caller's box is checked first; the raster edges are checked in
                    // EnqueueNextCell, so the fill stays inside both.
                    if (adjacentLocation.X < fillRegion.Min.X ||
                        adjacentLocation.X > fillRegion.Max.X ||
                        adjacentLocation.Y < fillRegion.Min.Y ||
                        adjacentLocation.Y > fillRegion.Max.Y)
                        continue;

                    EnqueueNextCell(
                        currentPoint,
                        adjacentLocation,
                        raster,
                        maskValue,
                        queue,
                        targetValue);
                }
            }
        }

        /// <summary>
        /// Adds a neighbour only if it lies on the raster and still holds the original start value.
        /// </summary>
        private static void EnqueueNextCell<T>(
            Point currentLocation,
            Point adjacentLocation,
            Raster<T> raster,
            T maskValue,
            Queue<Point> queue,
            T targetValue)
            where T : IEquatable<T>
        {
            // If the adjacent point is out of bounds, do nothing.
            if (adjacentLocation.X < 0 || adjacentLocation.X >= raster.Width ||
                adjacentLocation.Y < 0 || adjacentLocation.Y >= raster.Height)
                return;

            // The index is computed only after the bounds check; a negative or too-large x would
            // otherwise wrap into another row.
            var adnacentCellKey = (adjacentLocation.Y * raster.Width) + adjacentLocation.X;
            T newColor = raster.Cells[adnacentCellKey];

            // If the color of the new point is the one targeted, change it and add it to the queue.
            if (newColor.Equals(targetValue))
            {
                // Writing the mask here marks the cell as visited, so it no longer matches the
                // target value.
                raster.Cells[adnacentCellKey] = maskValue;
                queue.Enqueue(adjacentLocation);
            }
        }
    }
}

using CropRecordsPCL.Models.Rasters;
using JalmeDor.Core.GIS.Contracts;
using JalmeDor.Core.GIS.KMeans;

namespace JalmeDor.Core.GIS.Rasters.Processing.Partitioning.Partitioners.KMeansPartitioning.Analysis
{
    internal static class ClusterAnalyzer
    {
        /// <summary>
        /// Only cells inside the bounds with a non-zero WorkUnitID are rewritten. Other cells in
        /// the box, including ones from other polygons, are left as they are.
        /// </summary>
        public static void SetParitionCellValue<T>(Raster<SpatialPartitioningCell<T>> raster, RasterPolygonKMeansTarget<T> polygon)
            where T : struct, IEquatable<T>, IBoundedSentinelValue<T>
        {
            // Iterate over the bounds of the polygon to find the cells that belong in it
            for (int y = polygon.Bounds.Min.Y; y <= polygon.Bounds.Max.Y; y++)
            {
                for (int x = polygon.Bounds.Min.X; x <= polygon.Bounds.Max.X; x++)
                {
                    // Get the id for the current cell
                    int cellID = (y * raster.Width) + x;

                    // Retrieve the current cells's information
                    var currentCell = raster.Cells[cellID];

                    // Check if the cell has been processed
                    if (currentCell.WorkUnitID != 0)
                    {
                        // The work unit becomes the partition ID and the work unit resets to 0, so
                        // running this again changes nothing.
                        uint workUnitID = currentCell.WorkUnitID;

                        // Create a new cell with the target values
                        var modifiedCell = new SpatialPartitioningCell<T>(
                            polygon.PolygonKey,
                            currentCell.PolygonID,
                            workUnitID,
                            0);

                        // Update the cell
                        raster.Cells[cellID] = modifiedCell;
                    }
                }
            }
        }
    }
}

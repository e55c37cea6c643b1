using CropRecordsPCL.Models.Rasters;

namespace JalmeDor.Core.GIS.Rasters.Processing;

/// <summary>
/// Contains the method RepairBowties that removes bowtie shapes in watershed grid cells.
/// </summary>
public static class CellBowtieRepairer
{
    /// <summary>
    /// Repairs bowties in the input raster by removing the bowtie shape.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="raster"></param>
    public static void RepairBowties<T>(Raster<T> raster)
        where T : struct, IEquatable<T>
    {
        // Scans each 2x2 block; where one value touches only diagonally, a cell is recoloured to
        // join the diagonal by an edge.
        Func<T, bool> isEmpty = Semantics.EmptyCheck<T>.IsEmpty;

        // Stops one short of the last row and column because every block reaches down one row and
        // right one column.
        for (int Y = 0; Y < raster.Height - 1; Y++)
        {
            int topRight = (Y * raster.Width);
            int bottomLeft = (Y + 1) * raster.Width;

            for (int X = 0; X < raster.Width - 1; X++)
            {
                int topRightIndex = topRight + X;
                int topLeftIndex = topRight + X + 1;
                int bottomRightIndex = bottomLeft + X;
                int bottomLeftIndex = bottomLeft + X + 1;

                T topRightCell = raster.Cells[topRightIndex];
                T topLeftCell = raster.Cells[topLeftIndex];
                T bottomRightCell = raster.Cells[bottomRightIndex];
                T bottomLeftCell = raster.Cells[bottomLeftIndex];

                // If we fail to bail on empty cells, then we will inadvertently remove bowties with the converse op.
                if (!isEmpty(topRightCell) &&
                    topRightCell.Equals(bottomLeftCell) &&
                    !topRightCell.Equals(topLeftCell) &&
                    !topRightCell.Equals(bottomRightCell))
                {
                    raster.Cells[bottomRightIndex] = topRightCell;
                    // Steps back so the blocks to the left are checked again after the change; X++
                    // makes the step net minus one, and X never goes below zero.
                    X = Math.Max(0, X - 2);
                }
                else if (!isEmpty(topLeftCell) &&
                         topLeftCell.Equals(bottomRightCell) &&
                         !topLeftCell.Equals(topRightCell) &&
                         !topLeftCell.Equals(bottomLeftCell))
                {
                    raster.Cells[bottomLeftIndex] = topLeftCell;
                    X = Math.Max(0, X - 2);
                }
            }
        }
    }
}

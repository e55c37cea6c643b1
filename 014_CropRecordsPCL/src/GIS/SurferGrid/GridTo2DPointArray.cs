/*
 * Builds a column/row array of cloned grid points from a grid, filling it in parallel. It then
 * checks the orientation: X must grow from cell [0,0] to the last cell, and Y must shrink, so row
 * 0 is the northern edge. If either check fails, it logs the error and throws.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;
using NLog;
using System;
using System.Threading.Tasks;


namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridTo2DPointArray
    {
        // Fast version
        public static GridPoint[,] Make2DPointArrayFromGridParallel(this Grid g2)
        {
            // validation
            if (g2 == null)
            {
                var msg = "SWAT MAPS ERROR: Make2DPointArrayFromGridParallel: You need to supply a grid.";
                LogManager.GetCurrentClassLogger().Error(msg);
                throw new Exception(msg);
            }

            // Sparse grids are converted to a full clone, so every cell has a point and the
            // caller's grid is not changed.
            var grid = g2;
            if (g2.GridTypeFull == false)
            {
                grid = GridSparseToFullConverter.CloneAndConvertSparseGridToFull(g2);
            }


            var lookupTable = new GridPoint[grid.XCols, grid.YRows];

            int numAdded = 0;

            // Each point writes only to its own XPos/YPos slot, so the parallel writes do not
            // touch the same cell.
            Parallel.ForEach(grid.Points, pL => 
            { 
                var p = pL.Clone();
                lookupTable[pL.XPos, pL.YPos] = p;
                numAdded++;
            });

            var zeroZero = lookupTable[0, 0];
            var maxMax = lookupTable[grid.XCols - 1, grid.YRows - 1];
            if (!(zeroZero.X < maxMax.X))
            {
                var msg = "SWAT MAPS ERROR: Make2DPointArrayFromGridParallel: The grid supplied is not formatted correctly in X direction - zerozero (" + zeroZero.X.ToString() + ") is not less than maxmax (" + maxMax.X.ToString() + ").";
                LogManager.GetCurrentClassLogger().Error(msg);
                throw new Exception(msg);
            }

            if (!(zeroZero.Y > maxMax.Y))
            {
                var msg = "SWAT MAPS ERROR: Make2DPointArrayFromGridParallel: The grid supplied is not formatted correctly in Y direction - zerozero (" + zeroZero.Y.ToString() + ") is not more than maxmax (" + maxMax.Y.ToString() + ").";
                LogManager.GetCurrentClassLogger().Error(msg);
                throw new Exception(msg);
            }


            return lookupTable;
        }

    }
}

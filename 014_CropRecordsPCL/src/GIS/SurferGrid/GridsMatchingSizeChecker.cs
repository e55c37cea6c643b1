/*
 * Reports whether every grid in a list has the same column and row counts as the first grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public class GridsMatchingSizeChecker
    {
        public static bool GridsAreAllTheSameSize<T>(List<T> grids) where T : Grid
        {
            // Zero or one grid counts as matching; a null list throws because Count is read first.
            if (grids.Count <= 1)
            {
                return true;
            }

            T g = grids[0];
            int xCols = g.XCols;
            int yRows = g.YRows;
            foreach (T g1 in grids)
            {
                if (xCols != g1.XCols)
                {
                    return false;
                }
                if (yRows != g1.YRows)
                {
                    return false;
                }
            }

            return true;
        }
    
    }
}

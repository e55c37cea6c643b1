/*
 * Treats two grids as the same size when columns and rows each differ by no more than the allowed
 * drift. For example, 100x80 against 102x80 with a drift of 2 gives true.
 */
using System;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridDimensionComparison
    {
        public static bool AreDimensionsOfTheseGridsAreTheSame(this Grid g1, Grid g2, int allowableDriftInPixels)
        {
            if ((Math.Abs(g1.XCols - g2.XCols) <= allowableDriftInPixels && Math.Abs(g1.YRows - g2.YRows) <= allowableDriftInPixels))
            {
                return true;
            }

            return false;
        }
    }
}

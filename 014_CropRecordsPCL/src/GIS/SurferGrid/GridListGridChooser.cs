/*
 * Merges a list of equally sized grids by keeping, at each cell, the largest value found across
 * the list. The result is placed into a clone of the template grid.
 */
using CropRecordsPCL.Helper;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridListGridChooser
    {
        /// <summary>
        /// Choose the largest values from each point here.
        /// </summary>
        /// <param name="grid">The grid ( being used as a template.) </param>
        /// <param name="lg">The list of grids to choose from.</param>
        /// <returns></returns>
        public static Grid ChooseLargestPixelValuesOfGridList(this Grid grid, List<Grid> lg)
        {
            // An empty list throws instead of returning a grid.
            if (lg.Count == 0)
            {
                throw new Exception(TimeStamped.StringMessage(MethodBase.GetCurrentMethod()!.DeclaringType!.FullName + "." + MethodBase.GetCurrentMethod()!.Name + ": Error 35ycZwCi9Fi553yy3i87. The list of grids is empty."));
            }
            Grid retval;
            // With one grid the result is a clone of that grid, not of the template.
            if (lg.Count == 1)
            {
                retval = GridCloner.Clone(lg[0]);
                return retval;
            }
            
            retval = GridCloner.Clone(lg[0]);
            int xCols = retval.XCols;
            int yCols = retval.YRows;
            var baseLineGrid = GridPoint2DCollectionFactory.Make2DPointArrayByCloneFromGridParallel1(retval);
            for (int i = 1; i < lg.Count; i++)
            {
                var checkGrid = lg[i];
                // Every grid must match the first one's column and row counts, or the merge
                // throws.
                if (checkGrid.XCols != xCols || checkGrid.YRows != yCols)
                {
                    throw new Exception(TimeStamped.StringMessage(MethodBase.GetCurrentMethod()!.DeclaringType!.FullName + "." + MethodBase.GetCurrentMethod()!.Name + ": Error vHoIixq559EdUhCR7LhT. Grids can't be merged together because they're different sizes."));
                }
                var otherGrid = GridPoint2DCollectionFactory.Make2DPointArrayByCloneFromGridParallel1(checkGrid);
                for (int x = 0; x < xCols; x++)
                {
                    for (int y = 0; y < yCols; y++)
                    {
                        // Raw values are compared, so null markers compete like any other value;
                        // for example, 3, 7 and 5 at one cell leave 7.
                        if (baseLineGrid[x, y].Value < otherGrid[x, y].Value)
                        {
                            baseLineGrid[x, y].Value = otherGrid[x, y].Value;
                        }
                    }
                }
            }
            // The template must have the same dimensions, and null-valued cells are dropped from
            // the result's points.
            retval = GridMakers.PutGridPointArrayBackIntoCloneOfThisGrid(grid, baseLineGrid);

            return retval;
        }

    }
}

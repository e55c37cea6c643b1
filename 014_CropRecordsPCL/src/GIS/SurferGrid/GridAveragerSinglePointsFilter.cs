using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;

namespace CropRecordsPCL.GIS.SurferGrid

{
    /// <summary>
    /// Fills missing cells whose opposite neighbours both exist, by averaging those neighbours.
    /// </summary>
    public static class GridAveragerSinglePointsFilter
    {

        /// <summary>
        /// Neighbours are always read from map and fills are written only to replacementMap, so a
        /// cell filled in this pass never feeds another. Gaps two or more cells wide stay open.
        /// </summary>
        public static void AverageInSinglePointsOrSingleLines(this Grid grid)
        {

            GridPoint2DCollection map = GridPoint2DCollectionFactory.Make2DPointArrayByReferenceFromGridParallel(grid); //Creates the 2D array from the list of points
            GridPoint2DCollection replacementMap = GridPoint2DCollectionFactory.Make2DPointArrayByReferenceFromGridParallel(grid);
            bool foundOne = false; //Will be set to true if there were any single points to do away with, if not, the list won't be rebuilt for performance
            
            for (int x = 0; x < grid.XCols; x++)
            {
                for (int y = 0; y < grid.YRows; y++)
                {
                    if (map[x, y] == null) //If the current item in the 2D array being examined is not null, then we don't have to do anything, since we only want to average in single missing points or single missing horizontal or vertical lines in the grid.
                    {
                        //Pixel of interest found at x,y

                        //Note: can't link to XPos and YPos, because their numbering is random, and will frequently ask for something off the grid

                        GridPoint top, bottom, left, right;

                        GridPoint middle;

                        int XPos = 0;
                        int YPos = 0;

                        // Neighbours outside the grid count as missing. An edge cell can therefore
                        // fill only along the axis that lies parallel to that edge.
                        if (x > 0)
                        {
                            XPos = x - 1;
                            YPos = y;
                            left = map[XPos, YPos];
                        }
                        else
                        {
                            left = null;
                        }

                        if (x < grid.XCols - 1)
                        {
                            right = map[x + 1, y];
                        }
                        else
                        {
                            right = null;
                        }

                        if (y < grid.YRows - 1)
                        {
                            top = map[x, y + 1];
                        }
                        else
                        {
                            top = null;
                        }

                        if (y > 0)
                        {
                            bottom = map[x, y - 1];
                        }
                        else
                        {
                            bottom = null;
                        }


                        // All four neighbours take priority, then the vertical pair (y ± 1), then
                        // the horizontal pair.
                        if (top != null && bottom != null && left != null && right != null) //A point takes away vertical and horizontal singles and it also takes away pixels with all surrounding pixels not being null but it not being null itself, fills this in by averaging.
                        {
                            middle = new GridPoint();
                            middle.XPos = x;
                            middle.YPos = y;
                            replacementMap[x, y] = middle;
                            replacementMap[x, y].Value = (top.Value + bottom.Value + left.Value + right.Value) / 4;
                            foundOne = true; //found a single to get rid of, set to true.
                        }
                        else if (top != null && bottom != null) //Takes away single vertical line
                        {
                            middle = new GridPoint();
                            middle.XPos = x;
                            middle.YPos = y;
                            replacementMap[x, y] = middle;
                            replacementMap[x, y].Value = (top.Value + bottom.Value) / 2;
                            foundOne = true; //found a single to get rid of, set to true.
                        }
                        else if (left != null && right != null) //takes away single horizontal line
                        {
                            middle = new GridPoint();
                            middle.XPos = x;
                            middle.YPos = y;
                            replacementMap[x, y] = middle;
                            replacementMap[x, y].Value = (left.Value + right.Value) / 2;
                            foundOne = true; //found a single to get rid of, set to true.
                        }
                    }
                }
            }

            // The list is rebuilt row by row (y outer, x inner), so the point order changes from
            // whatever it was before.
            if (foundOne)
            {
                grid.Points = new List<GridPoint>(); //Only rebuild the point list if we have to.
                for (int y = 0; y < grid.YRows; y++) //Rebuilds the list of points now with the single points gone.
                {
                    for (int x = 0; x < grid.XCols; x++)
                    {
                        if (replacementMap[x, y] != null)
                        {
                            grid.Points.Add(replacementMap[x, y]);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Same rules and priorities as the sequential version. Each task writes only to the
        /// concurrent bag and map is only read, so no cell is written during the parallel loop.
        /// </summary>
        public static void AverageInSinglePointsOrSingleLinesParallel(this Grid grid)
        {
            GridPoint2DCollection map = GridPoint2DCollectionFactory.Make2DPointArrayByReferenceFromGridParallel(grid); 
            GridPoint2DCollection replacementMap = GridPoint2DCollectionFactory.Make2DPointArrayByReferenceFromGridParallel(grid);

            bool foundOne = false;
            ConcurrentBag<(int x, int y, float value)> pointsToUpdate = new ConcurrentBag<(int, int, float)>();
            Parallel.For(0, grid.XCols, (x) =>
            {
                for (int y = 0; y < grid.YRows; y++)
                {
                    if (map[x, y] != null) continue;
                    GridPoint topPoint = (y < grid.YRows - 1) ? map[x, y + 1] : null;
                    GridPoint bottomPoint = (y > 0) ? map[x, y - 1] : null;
                    GridPoint leftPoint = (x > 0) ? map[x - 1, y] : null;
                    GridPoint rightPoint = (x < grid.XCols - 1) ? map[x + 1, y] : null;

                    if (topPoint != null && bottomPoint != null && leftPoint != null && rightPoint != null)
                    {
                        // Averages are computed in double and then stored as float.
                        float averageValue = (float)((topPoint.Value + bottomPoint.Value + leftPoint.Value + rightPoint.Value) / 4.0);
                        pointsToUpdate.Add((x, y, averageValue));
                    }
                    else if (topPoint != null && bottomPoint != null)
                    {
                        float averageValue = (float)((topPoint.Value + bottomPoint.Value) / 2.0);
                        pointsToUpdate.Add((x, y, averageValue));
                    }
                    else if (leftPoint != null && rightPoint != null)
                    {
                        float averageValue = (float)((leftPoint.Value + rightPoint.Value) / 2.0);
                        pointsToUpdate.Add((x, y, averageValue));
                    }
                }
            });


            if (pointsToUpdate.Count > 0)
            {
                // Each (x, y) is in the bag at most once, so the bag's arbitrary order does not
                // change the result.
                foreach (var (x, y, value) in pointsToUpdate)
                {
                    var middlePoint = new GridPoint() { XPos = x, YPos = y, Value = value };
                    replacementMap[x, y] = middlePoint;
                    foundOne = true;
                }

                if (foundOne)
                {
                    grid.Points = new List<GridPoint>();
                    for (int y = 0; y < grid.YRows; y++)
                    {
                        for (int x = 0; x < grid.XCols; x++)
                        {
                            if (replacementMap[x, y] != null)
                            {
                                grid.Points.Add(replacementMap[x, y]);
                            }
                        }
                    }
                }
            }

        }
    }
}

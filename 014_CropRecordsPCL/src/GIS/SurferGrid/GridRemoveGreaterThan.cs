/*
 * Builds clones of a point grid that keep only points below a threshold, and each refreshes the
 * clone's low and high values afterwards. Kept points are rebuilt as new GridPoint objects in a
 * fresh list on the clone, so the source grid's list is not replaced. The overloads differ in
 * whether the threshold value itself survives, whether an enabled flag can skip the filtering, and
 * whether a sparse grid is first expanded to a full one and an empty result throws.
 */
using System;

using System.Linq;


namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridRemoveGreaterThan
    {
        /// <summary>
        /// Keeps only points strictly below the threshold, so with a threshold of 10 a point of 10
        /// is dropped; when enabled is false the clone keeps all its points.
        /// </summary>
        public static Grid CloneAndRemoveGreaterThanOrEqualTo(this Grid g, bool enabled, double removeGreaterThan)
        {
            Grid grid = GridCloner.Clone(g);
            if (enabled)
            {
                System.Collections.Generic.List<GridPoint> resultList = new System.Collections.Generic.List<GridPoint>();
                grid.Points = resultList;

                foreach (GridPoint p in g.Points)
                {
                    if (p.Value < removeGreaterThan)
                    {
                        grid.Points.Add(new GridPoint(p.X, p.Y, p.Value, p.Value, p.XPos, p.YPos, p.XRadius, p.YRadius));
                    }
                }
            }
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);
            return grid;

        }

        public static Grid CloneAndRemoveGreaterThan(this Grid g, bool enabled, double removeGreaterThan)
        {
            Grid grid = GridCloner.Clone(g);
            if (enabled)
            {
                System.Collections.Generic.List<GridPoint> resultList = new System.Collections.Generic.List<GridPoint>();
                grid.Points = resultList;

                foreach (GridPoint p in g.Points)
                {
                    // Unlike the method above, this keeps a point equal to removeGreaterThan.
                    if (p.Value <= removeGreaterThan)
                    {
                        grid.Points.Add(new GridPoint(p.X, p.Y, p.Value, p.Value, p.XPos, p.YPos, p.XRadius, p.YRadius));
                    }
                }

            }
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);
            return grid;

        }

        /// <summary>
        /// A call with exactly three arguments binds to the overload above, because C# prefers a
        /// candidate that needs no default argument; this one is reached only when the fourth
        /// argument is written out.
        /// </summary>
        public static Grid CloneAndRemoveGreaterThan(this Grid g, bool enabled, double removeGreaterThan, bool ignoreWarningIfTheGridIsFinallyEmpty = false)
        {
            Grid grid = GridCloner.Clone(g);
            if (!g.GridTypeFull)       //cloned to sparse so now convert the clone to a full grid
            {
                grid = GridSparseToFullConverter.CloneAndConvertSparseGridToFull(g);
            }

            if (enabled)
            {
                System.Collections.Generic.List<GridPoint> resultList = new System.Collections.Generic.List<GridPoint>();
                var sourcePoints = grid.Points;
                grid.Points = resultList;

                // Iterates the converted grid's points. The cells the conversion added hold the
                // null value, so the test below removes them again.
                foreach (GridPoint p in sourcePoints)
                {
                    if (p.Value < removeGreaterThan)
                    {
                        grid.Points.Add(new GridPoint(p.X, p.Y, p.Value, p.Value, p.XPos, p.YPos, p.XRadius, p.YRadius));
                    }
                }
            }
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

            //Warn if no points are left
            if (!ignoreWarningIfTheGridIsFinallyEmpty)
            {
                // This check runs even when enabled is false, so a grid with no points throws
                // unless ignoreWarningIfTheGridIsFinallyEmpty is true.
                if (grid.Points.Count() < 1)
                {
                    throw new Exception("There are no points left within this grid after removing all points greater than " + removeGreaterThan + ". Stopping here.");
                }
            }

            return grid;

        }

        /// <summary>
        /// Always filters, with no enabled flag, and drops points equal to the threshold.
        /// </summary>
        public static Grid CloneAndRemoveGreaterThan(this Grid g, double threshold)
        {
            Grid grid = GridCloner.Clone(g);
            grid.Points = new System.Collections.Generic.List<GridPoint>();

            foreach (GridPoint p in g.Points)
            {
                if (p.Value < threshold)
                {
                    grid.Points.Add(new GridPoint(p.X, p.Y, p.Value, p.Value, p.XPos, p.YPos, p.XRadius, p.YRadius));
                }
            }
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);
            return grid;
        }
    }
}

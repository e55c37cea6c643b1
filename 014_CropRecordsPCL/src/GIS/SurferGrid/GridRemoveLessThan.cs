/*
 * Builds clones of a point grid that drop points below a threshold and refresh the low and high
 * values; the source grid's point list is left as it was.
 */
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Helper;
using System;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridRemoveLessThan
    {
        public static Grid CloneAndRemoveLessThan(this Grid g, double threshold)
        {
            Grid grid = GridCloner.Clone(g);
            grid.Points = new List<CropRecordsPCL.GIS.SurferGrid.GridPoint>();

            foreach (GridPoint p in g.Points)
            {
                // Points equal to the threshold are kept: with a threshold of 5, a 5 stays and a
                // 4.9 goes.
                if (p.Value >= threshold)
                {
                    grid.Points.Add(new GridPoint(p.X, p.Y, p.Value, p.Value, p.XPos, p.YPos, p.XRadius, p.YRadius));
                }
            }
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);
            return grid;
        }

        public static Grid RemoveLessThan(this Grid g, bool enabled, double removeLessThan)
        {
            // CloneAndRemoveLessThan already refreshes the low and high values, so the next line
            // repeats that on the enabled path; the disabled path needs it for the plain clone.
            Grid grid = enabled ? CloneAndRemoveLessThan(g, removeLessThan) : GridCloner.Clone(g);
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);
            return grid;
        }

        public static Grid CloneAndRemoveLessThan(this Grid g, bool enabled, double removeLessThan, bool ignoreWarningIfTheGridIsFinallyEmpty)
        {
            Grid grid = GridCloner.Clone(g);
            if (!g.GridTypeFull)       //cloned to sparse so now convert the clone to a full grid
            {
                grid = GridSparseToFullConverter.CloneAndConvertSparseGridToFull(g);
            }

            if (enabled)
            {
                var sourcePoints = grid.Points;
                List<GridPoint> resultList = new List<GridPoint>();
                grid.Points = resultList;

                foreach (GridPoint p in sourcePoints)
                {
                    // This test is strict, unlike CloneAndRemoveLessThan(g, threshold), so a point
                    // equal to removeLessThan is dropped. Cells added by the sparse-to-full
                    // conversion stay whenever the null value is above the threshold.
                    if (p.Value > removeLessThan)
                    {
                        grid.Points.Add(new GridPoint(p.X, p.Y, p.Value, p.Value, p.XPos, p.YPos, p.XRadius, p.YRadius));
                    }
                }
            }
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

            //Warn if no points are left
            if (!ignoreWarningIfTheGridIsFinallyEmpty)
            {
                // Checked even when enabled is false.
                if (grid.Points.Count() < 1)
                {
                    throw new Exception("There are no points left within this grid after removing all points less than " + removeLessThan + ". Stopping here.");
                }
            }


            return grid;

        }
    }
}

/*
 * Makes copies of grids, either as a plain Grid or as any Grid subtype with a parameterless
 * constructor. The generic Clone creates an empty instance through GridCreator. It then copies the
 * scalar settings across and hands the legend, GDW, colour table and k-means stats to their own
 * cloners. Each point is copied one by one into a new list. CloneAndConvertToFullGrid builds on
 * Clone: a sparse grid is replaced by a full copy, and the value range is then recomputed.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridCloner
    {
        public static Grid Clone(this Grid grid)
        {
            // The non-generic form produces a plain Grid even when the source is a subtype.
            return grid.Clone<Grid>(); 
        }
        public static T Clone<T>(this Grid grid) where T: Grid, new()
        {
            // The result's type comes from T, not from the runtime type of the source grid.
            var newGrid = GridCreator.CreateGrid<T>();

            newGrid.LegendSettings = GridLegendSettingsCloner.Clone(grid.LegendSettings);
            newGrid.DecimalPrecision = grid.DecimalPrecision;
            newGrid.FileName = grid.FileName;
            newGrid.Id = grid.Id;
            newGrid.NullValueFloat = grid.NullValueFloat;
            newGrid.SubFolder = grid.SubFolder;
            newGrid.Units = grid.Units;
            newGrid.XCols = grid.XCols;
            newGrid.Xhi = grid.Xhi;
            newGrid.Xlo = grid.Xlo;
            newGrid.Yhi = grid.Yhi;
            newGrid.Ylo = grid.Ylo;
            newGrid.YRows = grid.YRows;
            newGrid.ValueHigh = grid.ValueHigh;
            newGrid.ValueLow = grid.ValueLow;
            newGrid.xLoGPS = grid.xLoGPS;
            newGrid.yLoGPS = grid.yLoGPS;
            newGrid.xHiGPS = grid.xHiGPS;
            newGrid.yHiGPS = grid.yHiGPS;
            newGrid.customPixelValuesSet = grid.customPixelValuesSet;
            newGrid.customLowerPixelValue = grid.customLowerPixelValue;
            newGrid.customLowerPixelValueXLocation = grid.customLowerPixelValueXLocation;
            newGrid.customLowerPixelValueYLocation = grid.customLowerPixelValueYLocation;
            // The point list is always new, so a source with null Points yields an empty list
            // rather than null.
            newGrid.Points = new List<GridPoint>();
            if (grid.Points != null)
            {
                foreach (var p in grid.Points)
                {
                    // Each point goes through GridPoint.Clone before being added, and order is
                    // kept, so XPos/YPos pairs line up with the source.
                    var newP = p.Clone();
                    newGrid.Points.Add(newP);
                }
            }

            newGrid.GridGdw = GridGDWCloner.Clone(grid.GridGdw);
            newGrid.GridColTab = GridColTab_Cloner.Clone(grid.GridColTab);
            newGrid.KMeansStats = GridKMeansStatsCloner.Clone(grid.KMeansStats);
            newGrid.UTMZone = grid.UTMZone;
            newGrid.UTMZoneLetter = grid.UTMZoneLetter;
            return newGrid;
        }

        /// <summary>
        /// Returns a full grid whether the input was full or sparse, with ValueLow and ValueHigh
        /// refreshed from the resulting points.
        /// </summary>
        public static Grid CloneAndConvertToFullGrid(this Grid g)
        {
            var f = g.Clone();
            if (!g.GridTypeFull)
            {
                // For a sparse grid the plain clone is discarded and replaced by the converter's
                // result.
                f = g.CloneAndConvertSparseGridToFull();
            }
#pragma warning disable CS0618 // Type or member is obsolete
            f.UpdateValueLowAndValueHigh();
#pragma warning restore CS0618 // Type or member is obsolete
            return f;

        }
    }
}

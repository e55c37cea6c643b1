/*
 * Turns a sparse grid, which stores only some cells, into a full grid with one point per cell.
 * First every cell is set to the null value, then the existing points are laid over them, and
 * finally Points is rebuilt row by row.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;
using System.Collections.Generic;

namespace CropRecordsPCL.GIS.SurferGrid
{
	public static class GridSparseToFullConverter
    {
		/// <summary>
		/// The input grid is cloned first, so it stays unchanged.
		/// </summary>
		public static Grid CloneAndConvertSparseGridToFull(this Grid grid)
		{
			var clonedGrid = GridCloner.Clone(grid);
			ConvertSparseGridToFull(clonedGrid);
			return clonedGrid;
		}

		public static void ConvertSparseGridToFull(this Grid grid)
		{
            var tempTwoDArray = new GridPoint[grid.XCols, grid.YRows];

            // Cell index i runs over XCols*YRows cells. CalcXY maps each index to its coordinates
            // and its column/row.
            for (var i = 0; i < (grid.XCols * grid.YRows); i++)
            {
                (double easting, double northing, int columnIndex, int rowIndex, double xResolution, double yResolution) = GridCoordinateCalculators.CalcXY(
                    i,
                    grid.XCols,
                    grid.YRows,
                    grid.Xlo,
                    grid.Xhi,
                    grid.Ylo,
                    grid.Yhi);
				tempTwoDArray[columnIndex, rowIndex] = new GridPoint(easting, northing, grid.NullValueFloat, grid.NullValueFloat, columnIndex, rowIndex, grid.XResolution, grid.YResolution);
            }

            // Each point is placed by its XPos/YPos. If two points share a cell, the later one
            // wins. Both Value and Z take the point's value.
            foreach (var p in grid.Points)
            {
                var tp = tempTwoDArray[p.XPos, p.YPos];
				tp.Value = p.Value;
				tp.Z = p.Value;
                tempTwoDArray[p.XPos, p.YPos] = tp;
            }

            var emptyListOfPoints = new List<GridPoint>();
            grid.Points = emptyListOfPoints;

            // Rows form the outer loop, so the output is ordered row by row: for a 3x2 grid,
            // [0,0],[1,0],[2,0],[0,1]...
            for (var j = 0; j < grid.YRows; j++)
            {
                for (var i = 0; i < grid.XCols; i++)
                {
                    grid.Points.Add(tempTwoDArray[i, j]);
                }
            }

          GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);
        }

    }
}

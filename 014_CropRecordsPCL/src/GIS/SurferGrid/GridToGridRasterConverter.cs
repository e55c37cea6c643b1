using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.GIS.SurferGrid
{
	/// <summary>
	/// Turns a Grid into a GridRaster, a 2D array of values indexed by column and row.
	/// </summary>
	public static class GridToGridRasterConverter
	{

		// Deprecated
		[Obsolete]
		public static GridRaster MakeGridRasterOldVersion(this Grid grid)
		{
			// Cells with no point keep the null value set when the raster is created.
			GridRaster dblArray = new GridRaster(grid.XCols, grid.YRows, grid.NullValueFloat, grid.NullValueFloat);

			foreach (GridPoint p in grid.Points)
			{
				dblArray[p.XPos, p.YPos] = p.Value;
			}

			return dblArray;
		}

		public static GridRaster MakeGridRaster(this Grid grid)
		{
			// Convert sparse grids to full grids first
			Grid fullCol;
			// A sparse grid is expanded into a full clone first, so the caller's grid stays
			// unchanged.
			if (grid.GridTypeSparse)
			{
				fullCol = GridSparseToFullConverter.CloneAndConvertSparseGridToFull(grid);
			}
            else
            {
				fullCol = grid;
            }

			GridRaster lookupTable = new GridRaster(fullCol.XCols, fullCol.YRows, grid.NullValueFloat, grid.NullValueFloat);

			// Each point writes only to its own cell, so the writes can run in parallel.
			System.Threading.Tasks.Parallel.ForEach(fullCol.Points, p =>
			{
				lookupTable[p.XPos, p.YPos] = p.Value;
			});

			return lookupTable;
		}
    }
}

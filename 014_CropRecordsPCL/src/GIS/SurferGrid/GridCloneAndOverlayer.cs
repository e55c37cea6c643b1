/*
 * Returns a copy of a grid with values taken from a raster at the same positions. A null point
 * takes the raster value, and a data point takes it only when the raster value is not null, so
 * raster nulls never erase data. The non-generic overload produces a plain Grid.
 */
using CropRecordsPCL.Helper;
using RenraTec.GIS.SurferGrid;
using CropRecordsSwatMapsVectorized;

namespace CropRecordsPCL.GIS.SurferGrid
{
	public static class GridCloneAndOverlayer
	{
		public static Grid CloneAndOverlayGridValuesWithThisGridRaster(this Grid grid, GridRaster paddedArray)
		{
			return grid.CloneAndOverlayGridValuesWithThisGridRaster<Grid>(paddedArray);
		}

		public static T CloneAndOverlayGridValuesWithThisGridRaster<T>(this Grid grid, GridRaster paddedArray)
			where T : Grid, new()
		{
			var answerGrid = GridCloner.Clone<T>(grid);
			TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." +
				System.Reflection.MethodBase.GetCurrentMethod().Name +
				": Before replacing values of this grid...");
			GridPrintInfo.PrintInfoAboutGrid(answerGrid);
			foreach (var point in answerGrid.Points)
			{
				// Null points take the raster value even when it is also null; the value range is
				// recomputed after the loop.
				if (answerGrid.IsNullValueForThisGrid(point.Value))
				{
					point.Value = paddedArray[point.XPos, point.YPos];
				}
				else if (!answerGrid.IsNullValueForThisGrid(paddedArray[point.XPos, point.YPos]))
				{
					point.Value = paddedArray[point.XPos, point.YPos];
				}
			}

			answerGrid.UpdateValueLowAndValueHigh();
			TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." +
				System.Reflection.MethodBase.GetCurrentMethod().Name +
				": After replacing values of this grid...");
			GridPrintInfo.PrintInfoAboutGrid(answerGrid);
			return answerGrid;
		}
	}
}

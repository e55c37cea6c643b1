using CropRecordsPCL.Helper;
using System.Collections.Generic;
using System.Reflection;

namespace CropRecordsPCL.GIS.SurferGrid
{
    /// <summary>
    /// Turns each depression cell's ponding depth into days to drain, using infiltration plus
    /// evapotranspiration.
    /// </summary>
    public static class GridTemporalDepressionsTimeToDrainCalculator
    {
		/// <summary>
		/// grid is the elevation grid, and bd gives each blob's maximum elevation. array2D marks
		/// blob membership; 0 means regular land.
		/// </summary>
		public static Grid TimeToDrain__days(this Grid grid,
			List<BlobDetail> bd,
			CropRecordsPCL.Images.CR_RasterPixel[,] array2D,
			double InfiltrationRate__mm_per_h,
			double ET7DayAverage__mm_per_day
	        )
        {
	        var clonedOutputGrid = GridCloner.Clone(grid);
		    var gridraster = GridToGridRasterConverter.MakeGridRaster(grid);
		    int jLimit = gridraster.XCols;
		    int kLimit = gridraster.YRows;

		    for (var j = 0; j < jLimit; j++)
		    {
				for (var k = 0; k < kLimit; k++)
			    {
					if (array2D[j, k].blobNumber == 0)
					{
						// If this is "Regular Land", then set depth to 0.0.
						gridraster[j, k] = 0.0;
						continue;
					}

					var blob = BlobDetailManager.GetBlob(bd, array2D[j, k].blobNumber);

					TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": array value is " + gridraster[j, k].ToString());

					// Depth is the blob's maximum elevation minus this cell's elevation, converted
					// from the grid's units to millimetres.
					var Depth_mm = UnitConversion.ConvertUnits(blob.BlobMaxElevation__m - gridraster[j, k], grid.Units, "mm");
					TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Depth of Ponding = " + Depth_mm.ToString());

					// ET is divided by 24 to change mm/day into mm/h, so the result is in hours.
					// For example: 50 mm / (2 + 4.8/24) = 50 / 2.2 ≈ 22.7 h.
					var Taue_days = Depth_mm / (InfiltrationRate__mm_per_h + ET7DayAverage__mm_per_day / 24.0);
					// At this point, Taue is in h units.
					TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Time to Drain in hours is " + Taue_days.ToString());

					// 22.7 h / 24 ≈ 0.95 days.
					Taue_days /= 24.0;  // convert Taue into days.

					gridraster[j, k] = Taue_days;
				} // for k

			} // for j

	        clonedOutputGrid = GridValueReplacer.CloneAndReplaceGridValuesWithThis2DArray(clonedOutputGrid, gridraster);
            return clonedOutputGrid;
        }
    }
}

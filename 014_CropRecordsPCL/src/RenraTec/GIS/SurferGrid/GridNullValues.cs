/*
 * Two identical null tests: a value is null when its absolute value equals the grid's
 * NullValueDouble or NullValueFloat, or when it is NaN, so a negated null value also counts.
 */
using System;
using RenraTec.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid;

namespace RenraTec.GIS.SurferGrid
{
    public static class GridNullValues
    {
		public static bool IsNullValueForThisGrid(this Grid grid, double value)
		{
			return
				Math.Abs(value) == grid.NullValueDouble
				|| Math.Abs(value) == grid.NullValueFloat
				|| double.IsNaN(value);
		}
		public static bool IsGridNullValue( this Grid grid, double value )
		{
			var absValue = Math.Abs(value);
			return
				absValue == grid.NullValueDouble 
				|| absValue == grid.NullValueFloat 
				|| double.IsNaN(value);
		}
    }
}

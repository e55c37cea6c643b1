using System.Reflection;

namespace CropRecordsPCL.GIS.SurferGrid;

public static class GridRasterMask
{
    /// <summary>
    /// The point of this method is to Mask an existing array where ever maskToApply isn't null
    /// and then set gridraster to be maskToApply where if maskToApply != NullValue. 
    /// </summary>
    public static GridRaster Mask(this GridRaster gridRaster, GridRaster maskToApply)
    {
        // Both rasters must have identical dimensions; there is no resampling.
        if(maskToApply.XCols != gridRaster.XCols || maskToApply.YRows != gridRaster.YRows)
            throw new Exception($"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: Grids are not the same dimensions.");

        // Starts from the mask, so cells that are null in the mask stay null and every other cell
        // takes the source value.
        var retval = maskToApply.Clone();

        for (var x = 0; x < gridRaster.XCols; x++)
        {
            for (var y = 0; y < gridRaster.YRows; y++)
            {
                if (!retval.IsNullValue(maskToApply[x, y]))
                {
                    retval[x, y] = gridRaster[x, y];
                }
            }
        }
        return retval;
    }
}

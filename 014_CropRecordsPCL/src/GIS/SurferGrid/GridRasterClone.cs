/*
 * Copies a raster cell by cell into a new one with the same size and null values, so later writes
 * to either one leave the other unchanged.
 */
namespace CropRecordsPCL.GIS.SurferGrid;

public static class GridRasterClone
{
    public static GridRaster Clone(this GridRaster gridRaster)
    {
        var retval = new GridRaster(gridRaster.XCols, gridRaster.YRows, gridRaster.NullValueFloat, gridRaster.NullValueDouble);

        for (var xiii = 0; xiii < gridRaster.XCols; xiii++)
        {
            for (var yiii = 0; yiii < gridRaster.YRows; yiii++)
            {
                retval[xiii, yiii] = gridRaster[xiii, yiii];
            }
        }
        return retval;
    }
}

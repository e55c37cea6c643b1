/*
 * Makes a new raster with the same size and null values, either left at zero or with every cell
 * copied. The copy splits columns across threads, and each thread writes only its own column.
 */
namespace CropRecordsPCL.GIS.SurferGrid;

public static class GridRasterCreateNew
{
    public static GridRaster CreateNewGridRasterOfSameSize(this GridRaster gridRaster)
    {
        return new GridRaster(gridRaster.XCols, gridRaster.YRows, gridRaster.NullValueFloat, gridRaster.NullValueDouble);
    }
    
    public static GridRaster CreateNewGridRasterOfSameSizeAndData(this GridRaster gridRaster)
    {
        var retval = new GridRaster(gridRaster.XCols, gridRaster.YRows, gridRaster.NullValueFloat, gridRaster.NullValueDouble);
        Parallel.For(0, gridRaster.XCols, (x) =>
        {
            for (var y = 0; y < gridRaster.YRows; y++)
            {
                retval[x, y] = gridRaster[x, y];
            }
        });
        return retval;
    }
}

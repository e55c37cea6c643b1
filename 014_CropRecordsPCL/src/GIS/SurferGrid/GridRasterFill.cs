/*
 * Sets every cell of a raster in place, either to its NullValueFloat or to a given value,
 * splitting columns across threads. Nothing is returned; the caller's raster itself changes.
 */
namespace CropRecordsPCL.GIS.SurferGrid;

public static class GridRasterFill
{
    public static void FillWIthNullValueFloat(this GridRaster gridRaster)
    {
        Parallel.For(0, gridRaster.XCols, (x) =>
        {
            for (var y = 0; y < gridRaster.YRows; y++)
            {
                gridRaster[x, y] = gridRaster.NullValueFloat;
            }
        });
            
    }
        
    public static void FillWIthValue(this GridRaster gridRaster, double fillWithValue)
    {
        Parallel.For(0, gridRaster.XCols, (x) =>
        {
            for (var y = 0; y < gridRaster.YRows; y++)
            {
                gridRaster[x, y] = fillWithValue;
            }
        });
    }
}

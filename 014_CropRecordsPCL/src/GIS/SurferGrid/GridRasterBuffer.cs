/*
 * Grows non-null regions of a raster into surrounding null cells, one ring of cells per pass. Each
 * pass reads the previous raster and writes to a fresh copy, so the input raster is never changed.
 */
namespace CropRecordsPCL.GIS.SurferGrid;

public static class GridRasterBuffer
{
    public static GridRaster Buffer2DArrayByThisManyPixels(
        this GridRaster array, 
        int numberofPixels)
    {
        // Starting from a copy means a count of zero or less returns an unchanged copy. Each pass
        // adds one cell of growth in all eight directions, so 3 passes reach 3 cells out.
        var retval = array.CreateNewGridRasterOfSameSizeAndData();

        for (var ii = 0; ii < numberofPixels; ii++)
        {
            retval = retval.Buffer2DArrayByOnePixel();
        }

        return retval;
    }

    /// <summary>
    /// Every non-null cell writes its value into those of its 8 neighbours that are null. Where two
    /// regions grow into the same null cell, which value wins depends on parallel scheduling,
    /// because neighbouring columns run on different threads.
    /// </summary>
    public static GridRaster Buffer2DArrayByOnePixel(this GridRaster array) 
    {
        var newTable = array.CreateNewGridRasterOfSameSizeAndData();
        
        // Neighbour tests read the old raster and writes go to newTable, so a cell filled in this
        // pass does not spread again until the next pass.
        Parallel.For(0, array.XCols, (x) =>
        {
            for (var yi = 0; yi < array.YRows; yi++)
            {
                // Null means exact equality with NullValueFloat. This differs from
                // GridRaster.IsNullValue, which also accepts the negative value and
                // NullValueDouble.
                if (array[x, yi] != newTable.NullValueFloat)
                {
                    var val = array[x, yi];
                    newTable[x, yi] = val;

                    if (yi - 1 >= 0 && array[x, yi - 1] == newTable.NullValueFloat) newTable[x, yi - 1] = val;
                    if (yi + 1 < array.YRows && array[x, yi + 1] == newTable.NullValueFloat) newTable[x, yi + 1] = val;

                    if (x - 1 >= 0)
                    {
                        if (array[x - 1, yi] == newTable.NullValueFloat) newTable[x - 1, yi] = val;
                        if (yi - 1 >= 0 && array[x - 1, yi - 1] == newTable.NullValueFloat) newTable[x - 1, yi - 1] = val;
                        if (yi + 1 < array.YRows && array[x - 1, yi + 1] == newTable.NullValueFloat) newTable[x - 1, yi + 1] = val;
                    }

                    if (x + 1 < array.XCols)
                    {
                        if (array[x + 1, yi] == newTable.NullValueFloat) newTable[x + 1, yi] = val;
                        if (yi - 1 >= 0 && array[x + 1, yi - 1] == newTable.NullValueFloat) newTable[x + 1, yi - 1] = val;
                        if (yi + 1 < array.YRows && array[x + 1, yi + 1] == newTable.NullValueFloat) newTable[x + 1, yi + 1] = val;
                    }
                }
            }
        });
        return newTable;
    }
}

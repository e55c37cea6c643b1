/*
 * Tells whether a raster cell borders a null cell.
 */
namespace CropRecordsPCL.GIS.SurferGrid;

public static class GridRasterNeighboringNullPixelChecker
{

    /// <summary>
    /// If this pixel has any neighbors that are null true is returned.  False is returned otherwise.
    /// </summary>
    public static bool DoesThisPixelHaveANeighboringNullPixel(this GridRaster lookupTable, int x, int y)
    {
        // Only the four edge neighbours are tested, not diagonals. A neighbour for which
        // IsValid2DLookupReference returns false is skipped, so an edge cell with no null
        // neighbour inside the raster returns false. Null means exact equality with
        // NullValueFloat.
        if (GridPointArrayIndexValidityChecker.IsValid2DLookupReference(lookupTable, x, y + 1))
        {
            if (lookupTable[x, y + 1] == lookupTable.NullValueFloat)
                return true;
        }

        if (GridPointArrayIndexValidityChecker.IsValid2DLookupReference(lookupTable, x, y - 1))
        {
            if (lookupTable[x, y - 1] == lookupTable.NullValueFloat)
                return true;
        }

        if (GridPointArrayIndexValidityChecker.IsValid2DLookupReference(lookupTable, x + 1, y))
        {
            if (lookupTable[x + 1, y] == lookupTable.NullValueFloat)
                return true;
        }

        if (GridPointArrayIndexValidityChecker.IsValid2DLookupReference(lookupTable, x - 1, y))
        {
            if (lookupTable[x - 1, y] == lookupTable.NullValueFloat)
                return true;
        }

        return false;
    }
}

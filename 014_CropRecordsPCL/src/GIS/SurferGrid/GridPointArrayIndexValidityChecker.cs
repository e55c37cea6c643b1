namespace CropRecordsPCL.GIS.SurferGrid
{
    /// <summary>
    /// Tells whether a column and row lie inside a grid's or raster's 2D lookup array.
    /// </summary>
    public static class GridPointArrayIndexValidityChecker
    {
        public static bool IsValid2DLookupReference(Grid grid, int x, int y)
        {
            return x >= 0 && y >= 0 && x < grid.XCols && y < grid.YRows;
        }

        public static bool IsValid2DLookupReference(GridRaster gridRaster, int x, int y)
        {
            return x >= 0 && y >= 0 && x < gridRaster.XCols && y < gridRaster.YRows;
        }
    }
}

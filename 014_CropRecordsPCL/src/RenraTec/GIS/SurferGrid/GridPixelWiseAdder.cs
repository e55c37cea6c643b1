/*
 * Adds a second grid to a first one cell by cell and returns the sums in a clone of the first
 * grid. A sum is taken only where both cells are non-null, with both judged by the first grid's
 * null rules; everywhere else the first grid's value stays.
 */
using CropRecordsPCL.GIS.SurferGrid;
namespace RenraTec.GIS.SurferGrid
{
    public static class GridPixelWiseAdder
    {
        public static Grid AddPixelWise(this Grid grid, Grid gridToAdd)
        {
			GridPoint2DCollection lookupTable = grid.Make2DPointArrayByCloneFromGridParallel1();
			GridPoint2DCollection lookupTableAdd = gridToAdd.Make2DPointArrayByCloneFromGridParallel1();
            // A second grid of a different size is first remade with the first grid's rows and
            // columns, so the indices line up.
            if (grid.XCols != gridToAdd.XCols || grid.YRows != gridToAdd.YRows)
                lookupTableAdd = GridMakers.MakeGridWithThisManyRowsAndColumnsFromThisOtherOne(grid,gridToAdd).Make2DPointArrayByCloneFromGridParallel1();
			for (int x = 0; x < grid.XCols; x++)
            {
                for (int y = 0; y < grid.YRows; y++)
                {
                    if (!grid.IsNullValueForThisGrid(lookupTable[x, y].Value))
                    {
                        if (!grid.IsNullValueForThisGrid(lookupTableAdd[x, y].Value))
                        {
                            lookupTable[x, y].Value = lookupTable[x, y].Value + lookupTableAdd[x, y].Value;
                        }
                    }
                }
            }
           return GridMakers.PutGridPointArrayBackIntoCloneOfThisGrid(grid, lookupTable);
        }
    }
}

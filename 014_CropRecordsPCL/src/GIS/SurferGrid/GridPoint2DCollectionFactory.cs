/*
 * Builds GridPoint2DCollection tables from a Grid's Points, putting each point at its own [XPos,
 * YPos]. Clone variants copy every point, so edits to the table leave the grid untouched.
 * Reference variants share the point objects, so edits show up in the grid. Parallel1 and the
 * parallel reference variant first turn a sparse grid into a full one, and the table takes that
 * full grid's size.
 */
using System.Threading.Tasks;

namespace CropRecordsPCL.GIS.SurferGrid;

public static class GridPoint2DCollectionFactory
{
    public static GridPoint2DCollection Make2DPointArrayByCloneFromGridParallel1(this Grid grid)
    {
        var gridNew = grid.GridTypeSparse ? 
            grid.CloneAndConvertSparseGridToFull() : 
            grid;
        
        var lookupTable = new GridPoint2DCollection(gridNew.XCols, gridNew.YRows);
        
        // Each point writes one cell. A point whose position lies past the table's size is dropped
        // by the indexer.
        Parallel.ForEach(gridNew.Points, (p) =>
        {
            lookupTable[p.XPos, p.YPos] = p.Clone(); 
        });
        return lookupTable;
    }
    public static GridPoint2DCollection Make2DPointArrayByCloneFromGridParallel2(this Grid gg)
    {

        // Always clones first. For a sparse grid it replaces that clone with a full copy made from
        // the original.
        var grid = gg.Clone();
        if (grid.GridTypeSparse) grid = gg.CloneAndConvertSparseGridToFull();
        
        var lookupTable = new GridPoint2DCollection(grid.XCols, grid.YRows);
        Parallel.ForEach(grid.Points, (p) =>
        {
            lookupTable[p.XPos, p.YPos] = p.Clone();
        });
        return lookupTable;
    }
        
    public static GridPoint2DCollection Make2DPointArrayByReferenceFromGrid(this Grid grid)
    {
        var lookupTable = new GridPoint2DCollection(grid.XCols, grid.YRows);
        // No sparse conversion is done here, so cells with no matching point stay null.
        foreach (var p in grid.Points)
        {
            lookupTable[p.XPos, p.YPos] = p;
        }

        return lookupTable;
    }
        
        
    public static GridPoint2DCollection Make2DPointArrayByCloneFromGrid(this Grid grid)
    {
        var lookupTable = new GridPoint2DCollection(grid.XCols, grid.YRows);
        foreach (var p in grid.Points)
        {
            lookupTable[p.XPos, p.YPos] = p.Clone();
        }
        return lookupTable;
    }
        
    public static GridPoint2DCollection Make2DPointArrayByReferenceFromGridParallel(this Grid grid)
    {

        var gridNew = grid.GridTypeSparse ? 
            grid.CloneAndConvertSparseGridToFull() : 
            grid;
        
        var lookupTable = new GridPoint2DCollection(gridNew.XCols, gridNew.YRows);
        Parallel.ForEach(gridNew.Points, (p) =>
        {
            lookupTable[p.XPos, p.YPos] = p;
        });
        return lookupTable;
    }
}

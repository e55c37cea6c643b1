using RenraTec.GIS.SurferGrid;

namespace CropRecordsPCL.GIS.SurferGrid;

public static class GridPixelWiseSubtraction
{
    //<Caution> This method is only good if the zoneids are range from lo=1 to hi=254. 
    //Also, zoneGridToSubtract must be on the same grid as the Grid it is being applied to. <Caution> 
    //This is because it uses the index of the zone ids to determine which value to subtract.
    //The size of the array only needs to be large enough to hold up to the hi zone value.
    //Anyway the result of this is that we can do pixel wise subtraction but it requires a lot more external
    //mapping from Zone color to array index.
    public static Grid SubtractPixelWiseSomeParticularZoneValue(this Grid grid, double[] valuesByZoneToSubtract, Grid gridOfZones)
    {
        // The result starts as a per-cell clone of this grid, so the source grid's points are
        // never modified.
        var lookupTableGridResult = grid.Make2DPointArrayByCloneFromGridParallel1();
        var lookupTableZoneGrid = gridOfZones.MakeGridRaster();
        
        // Verify dimensions
        if (grid.XCols != gridOfZones.XCols || 
            grid.YRows != gridOfZones.YRows) {
            // When sizes differ, the zone raster is rebuilt on this grid's row and column count so
            // that indexes line up cell for cell.
            lookupTableZoneGrid = GridToGridRasterConverter.MakeGridRaster(
                GridMakers.MakeGridWithThisManyRowsAndColumnsFromThisOtherOne(grid, gridOfZones)
            );
        }
        // Loop bounds are the smaller of this grid and the zone raster (resampled above to this
        // grid's size) in each direction, so every cell of this grid is reached.
        var xdim = grid.XCols;
        if (lookupTableZoneGrid.XCols < xdim) { xdim = lookupTableZoneGrid.XCols; }
        var ydim = grid.YRows;
        if (lookupTableZoneGrid.YRows < ydim)
        {
            ydim = lookupTableZoneGrid.YRows;
        }
        for (int xi = 0; xi < xdim; xi++)
        {
            for (int yi = 0; yi < ydim; yi++)
            {
                // Cells that are null in either the value grid or the zone grid are left
                // unchanged.
                if (!(grid.IsNullValueForThisGrid(lookupTableGridResult[xi, yi].Value) ||
                      grid.IsNullValueForThisGrid(lookupTableZoneGrid[xi, yi])))
                {
                    var origValueOfThisGrid = lookupTableGridResult[xi, yi].Value;
                    var intIndexOfZone =
                        gridOfZones.GetZoneOfThisValueWithinTheGridAsIfItWereAZoneMap(lookupTableZoneGrid[xi, yi]);
                    
                    //zone values are continuous
                    var valueByZone = valuesByZoneToSubtract[intIndexOfZone-1];
                    // A negative-infinity entry in the per-zone table means nothing is subtracted
                    // for that zone.
                    var valueByZoneAdjusted = (valueByZone == double.NegativeInfinity)? 0 : valueByZone;
                    var newvalue = origValueOfThisGrid - valueByZoneAdjusted; //using index of zone color 

                    // Zero or negative results become the null value, so a cell whose value equals
                    // its zone value ends up null rather than 0.
                    if (newvalue <= 0) //can't have negitive values
                        newvalue = grid.NullValueFloat;

                    lookupTableGridResult[xi, yi].Value = newvalue;
                }
            }
        }

        var retval = GridMakers.PutGridPointArrayBackIntoCloneOfThisGrid(grid, lookupTableGridResult);
        
        return retval;
    }
}

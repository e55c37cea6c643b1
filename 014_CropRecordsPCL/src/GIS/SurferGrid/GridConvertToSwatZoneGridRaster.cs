/*
 * Builds a raster from the grid and replaces each non-null cell with its SWAT zone number. Null
 * cells keep their original value.
 */
using System;
using RenraTec.GIS.SurferGrid;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridConvertToSwatZoneGridRaster
    {
        public static GridRaster ConvertToSwatZoneGridRaster(this Grid grid)
        {
            var gs = GridToGridRasterConverter.MakeGridRaster(grid);
#pragma warning disable CS0618 // Type or member is obsolete
            // The grid's low and high values are refreshed after the raster is made and before any
            // cell is converted to a zone.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);
#pragma warning restore CS0618 // Type or member is obsolete



            for (var x = 0; x < gs.XCols; x++)
            {
                for (var y = 0; y < gs.YRows; y++)
                {
                    var val = gs[x,y];
                    var isNullValue = GridNullValues.IsNullValueForThisGrid(grid, val);
                    if (!isNullValue)
                    {
                        // Throws if a cell's colour is not in the zone colour table.
                        gs[x,y] = grid.GetZoneOfThisValueWithinTheGridAsIfItWereAZoneMap(val);
                    }
                }
            }

            return gs;
        }
    }
}

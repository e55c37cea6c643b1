/*
 * Finds the smallest or largest value of a main grid among the cells where both the main grid and
 * a mask grid are non-null, each judged by its own grid's null rules. The dimension test allows a
 * pixel drift, so both grids are turned into rasters and only the overlapping block is scanned,
 * bounded by the smaller column count and the smaller row count. When no cell qualifies, the
 * starting sentinel comes back unchanged.
 */
using RenraTec.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid;

namespace RenraTec.GIS.SurferGrid
{
    public static class GridMaskedValueFinders
    {
        public static double FindSmallestValueWithinMask(this Grid mainGrid, Grid maskGrid, int allowableDriftInPixels)
        {
            // Throws when AreDimensionsOfTheseGridsAreTheSame rejects the pair for the given
            // drift.
            if (!mainGrid.AreDimensionsOfTheseGridsAreTheSame(maskGrid, allowableDriftInPixels))
                throw new System.Exception("Error 9T5ARPtZaV467GoEr3t5: Dimensions of the two grids are not the same: main is(" + mainGrid.XCols + "," +
                                           mainGrid.YRows + ") and mask is (" + maskGrid.XCols + "," +
                                           maskGrid.YRows + "), so mask should not be applied here.");
            // double.MaxValue is returned as is if no cell is non-null in both grids.
            double valueIWant = double.MaxValue;
            GridRaster mainGridRaster = mainGrid.MakeGridRaster();
            GridRaster maskGridRaster = maskGrid.MakeGridRaster();
            // For example, a 100x80 main grid and a 101x79 mask scan x from 0 to 99 and y from 0
            // to 78.
            for (int y = 0; y < Minimum(mainGrid.YRows, maskGrid.YRows); y++)
                for (int x = 0; x < Minimum(mainGrid.XCols, maskGrid.XCols); x++)
                    if (!maskGrid.IsNullValueForThisGrid(maskGridRaster[x, y]) && !mainGrid.IsNullValueForThisGrid(mainGridRaster[x, y]) &&
                        mainGridRaster[x, y] < valueIWant)
                        valueIWant = mainGridRaster[x, y];
            return valueIWant;
        }
        public static double FindLargestValueWithinMask(this Grid mainGrid, Grid maskGrid, int allowableDriftInPixels)
        {
            if (!mainGrid.AreDimensionsOfTheseGridsAreTheSame(maskGrid, allowableDriftInPixels))
                throw new System.Exception("Error W6v6R4EnMmlrl7N9CN: Dimensions of the two grids are not the same: main is(" + mainGrid.XCols + "," +
                                           mainGrid.YRows + ") and mask is (" + maskGrid.XCols + "," +
                                           maskGrid.YRows + "), so mask should not be applied here.");
            // double.MinValue is returned as is if no cell qualifies.
            double valueIWant = double.MinValue;
            GridRaster mainGridRaster = mainGrid.MakeGridRaster();
            GridRaster maskGridRaster = maskGrid.MakeGridRaster();
            for (int y = 0; y < Minimum(mainGrid.YRows, maskGrid.YRows); y++)
                for (int x = 0; x < Minimum(mainGrid.XCols, maskGrid.XCols); x++)
                    if (!maskGrid.IsNullValueForThisGrid(maskGridRaster[x, y]) && !mainGrid.IsNullValueForThisGrid(mainGridRaster[x, y]) &&
                        mainGridRaster[x, y] > valueIWant)
                        valueIWant = mainGridRaster[x, y];
            return valueIWant;
        }
        private static int Minimum(int x, int y)
        {
            if (x < y)
                return x;
            return y;
        }
    }
}

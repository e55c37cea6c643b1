/*
 * Computes a percent-of-target grid, where each cell is 100 times the yield divided by the target
 * yield. A cell that is null in either input is null in the output. The method returns null on
 * mismatched dimensions. Otherwise it clones the target grid for its layout, turns the three grids
 * into rasters and fills the output raster cell by cell. It then overlays that raster onto a fresh
 * clone and labels it in percent.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;

namespace CropRecordsPCL.Models.YieldPotentialProgram
{
    public class TargetYieldAchievedGridCalculator
    {
        public TargetYieldAchievedGrid Calculate(YieldMapGrid yieldMapGrid, TargetYieldGrid targetYieldGrid)
        {
            // Callers must handle a null result when the column or row counts differ.
            if (!InputGridsAreValid(yieldMapGrid, targetYieldGrid))
                return null;

            // The clone supplies the target grid's dimensions and layout, and every cell is
            // overwritten below.
            TargetYieldAchievedGrid newGrid = GridCloner.Clone<TargetYieldAchievedGrid>(targetYieldGrid);

            GridRaster yieldGridRaster = GridToGridRasterConverter.MakeGridRaster(yieldMapGrid);
            GridRaster targetYieldGridRaster = GridToGridRasterConverter.MakeGridRaster(targetYieldGrid);
            GridRaster averageYieldGridRaster = GridToGridRasterConverter.MakeGridRaster(newGrid);

            // The bounds come from the yield grid, and the check above has made them equal to the
            // target grid's.
            for (int x = 0; x < yieldMapGrid.XCols; x++)
            {
                for (int y = 0; y < yieldMapGrid.YRows; y++)
                {
                    var yieldValue = yieldGridRaster[x, y];
                    var targetYieldValue = targetYieldGridRaster[x, y];
                    bool cellIsInput = yieldGridRaster.IsNullValue(yieldValue) || targetYieldGridRaster.IsNullValue(targetYieldValue);

                    if (cellIsInput)
                        averageYieldGridRaster[x, y] = yieldGridRaster.NullValueFloat;
                    else
                        averageYieldGridRaster[x, y] = 100 * yieldValue / targetYieldValue;
                }
            }

            // Values written to the raster reach a grid only through this overlay, which returns a
            // new grid that replaces newGrid.
            newGrid = GridCloneAndOverlayer.CloneAndOverlayGridValuesWithThisGridRaster<TargetYieldAchievedGrid>(newGrid, averageYieldGridRaster);
            newGrid.Units = "percent";
            // The grid and its GridGdw each carry their own units, so both are set.
            newGrid.GridGdw.Units = "percent";
            return newGrid;
        }
        private bool InputGridsAreValid(YieldMapGrid yieldMapGrid, TargetYieldGrid targetYieldGrid)
        {
            if (yieldMapGrid.XCols != targetYieldGrid.XCols)
                return false;
            if (yieldMapGrid.YRows != targetYieldGrid.YRows)
                return false;
            return true;
        }
    }
}

/*
 * Returns a masked copy of a grid: wherever a mask cell holds a null value, judged by the first
 * grid's null rules, the copy takes that value, and every other cell keeps its own. Both grids are
 * cloned, and any sparse one is expanded to full before being turned into a raster, so the raster
 * work happens on copies.
 */
using System;
using RenraTec.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid;

namespace RenraTec.GIS.SurferGrid
{
    public static class GridMask
    {
        public static Grid MaskGridForSameSizedGrids(this Grid grid, Grid MaskToApply)
        {
            // Only equal column and row counts are accepted; the coordinates of the two grids are
            // not compared.
            if (MaskToApply.XCols != grid.XCols || MaskToApply.YRows != grid.YRows)
                throw new System.Exception(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." +
                                           System.Reflection.MethodBase.GetCurrentMethod().Name + ": Grids are not the same dimensions.");
            Grid maskAsFull;
            if (MaskToApply.GridTypeSparse)
            {
                maskAsFull = MaskToApply.CloneAndConvertSparseGridToFull();
            }
            else
            {
                maskAsFull = GridCloner.Clone(MaskToApply);
            }
            Grid d2T1DEMClone = GridCloner.Clone(grid);
            GridRaster cm = maskAsFull.MakeGridRaster();
            Grid d2T1DEMCloneAsFull;
            if (d2T1DEMClone.GridTypeFull)
                d2T1DEMCloneAsFull = d2T1DEMClone;
            else
                d2T1DEMCloneAsFull = d2T1DEMClone.CloneAndConvertSparseGridToFull();
            var d2T1DEMRaster = d2T1DEMCloneAsFull.MakeGridRaster();
            for (int x = 0; x < d2T1DEMClone.XCols; x++)
            for (int y = 0; y < d2T1DEMClone.YRows; y++)
                if (grid.IsNullValueForThisGrid(cm[x, y]))
                    d2T1DEMRaster[x, y] = cm[x, y];
            d2T1DEMClone = d2T1DEMClone.CloneAndReplaceGridValuesWithThis2DArray(d2T1DEMRaster);
            // Masking can remove the old extremes, so the low and high values are recomputed.
            d2T1DEMClone.UpdateValueLowAndValueHigh();
            return d2T1DEMClone;
        }
    }
}

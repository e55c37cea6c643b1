/*
 * Removes small colour islands from a bitmap in place. It copies the pixels into a raster, absorbs
 * regions with colorKey as the mask value, and writes the cells back to bitmap.Pixels.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models.Rasters;
using SkiaSharp;
using System.Drawing;
using Point = System.Drawing.Point;

namespace JalmeDor.Core.GIS.Rasters.ArtifactRemovers
{
    public static class SKBitmapArtifactRemovers
    {
        public static void RemoveColorIslands(SKBitmap bitmap, 
                                              int cellsSquareRemovalSize,
                                              SKColor colorKey)
        {
            Raster<SKColor> raster = RasterBuilders.FromBitmap(bitmap);
            RasterArtifactRemovers.AbsorbCellIslands(raster, cellsSquareRemovalSize, colorKey);
            bitmap.Pixels = raster.Cells;
        }
    }
}

/*
 * Renders a grid to a JPG or PNG file. The grid is expanded into a raster, a bitmap of XCols by
 * YRows pixels is filled cell by cell, and the bitmap is saved at quality 100 and disposed. Cells
 * holding the grid's null value become white. Every other cell takes the colour the supplied
 * mapper gives for its value, so the mapper alone decides the colour scheme.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid.SurferGridToBitmap;
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;
using CropRecordsPCL.Helper;
using SkiaSharp;
using RenraTec.GIS.SurferGrid;

namespace CropRecordsPCL.GIS.SurferGrid.SurferGridToBitmap
{
    public static class SurferGridToBitmapConverter
    {
        public static void SaveAsJpg(this Grid grid, IGridColorMapper gridColorMapper,
            string destinationFileName)
        {
            GridRaster gridRaster = grid.MakeGridRaster();
            using (SKBitmap bitmap = new SKBitmap(grid.XCols, grid.YRows, false))
            {
                GenerateSkBitmap(grid, gridColorMapper, gridRaster, bitmap);
                bitmap.SaveSKBitmapAsJPG(destinationFileName, 100);
            }
        }

        public static void SaveAsPng(this Grid grid, IGridColorMapper gridColorMapper, string destinationFileName)
        {
            GridRaster gridRaster = grid.MakeGridRaster();
            using (SKBitmap bitmap = new SKBitmap(grid.XCols, grid.YRows, false))
            {
                GenerateSkBitmap(grid, gridColorMapper, gridRaster, bitmap);
                bitmap.SaveSKBitmapAsPNG(destinationFileName, 100);
            }
        }

        /// <summary>
        /// Raster indexes are used directly as pixel coordinates, so raster row 0 becomes the top
        /// pixel row of the image.
        /// </summary>
        private static void GenerateSkBitmap(Grid grid, IGridColorMapper gridColorMapper, GridRaster gridRaster, SKBitmap skBitmap)
        {
            for (int xRaster = 0; xRaster < grid.XCols; xRaster++)
            {
                for (int yRaster = 0; yRaster < grid.YRows; yRaster++)
                {
                    double currentValue = gridRaster[xRaster, yRaster];
                    // Null cells are handled before the mapper is called, so mappers never receive
                    // the null value.
                    if (GridNullValues.IsNullValueForThisGrid(grid, currentValue))
                    {
                        skBitmap.SetPixel(xRaster, yRaster, SKColors.White);
                        continue;
                    }
                    var color = gridColorMapper.GetSKColorForValue(currentValue);
                    skBitmap.SetPixel(xRaster, yRaster, color);
                }
            }
        }
    }
}

using CropRecordsPCL.GIS.SurferGrid.SurferGridToBitmap;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridColTabBitmapExporter
    {
        /// <summary>
        /// Saves the grid as a PNG of one pixel per cell, coloured by the grid's own colour table.
        /// </summary>
        public static void ExportPNG(Grid grid, string filename)
        {
            grid.SaveAsPng(new GridColorMapper_GridColTab(grid, grid.GridColTab), filename);
        }
    }
}

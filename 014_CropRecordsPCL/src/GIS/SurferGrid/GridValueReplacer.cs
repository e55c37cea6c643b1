using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;
using CropRecordsPCL.Images;

namespace CropRecordsPCL.GIS.SurferGrid
{
    /// <summary>
    /// Replaces the values of a grid with the cells of a 2D array of the same size.
    /// </summary>
    public static class GridValueReplacer
    {
        /// <summary>
        /// Rebuilds the grid's points, one per raster cell, placed within the grid's extent; the
        /// grid takes the raster's column and row count.
        /// </summary>
        public static void ReplaceGridValuesWithThis2DArray(Grid grid, GridRaster gridRaster)
        {
            grid.XCols = gridRaster.XCols;
            grid.YRows = gridRaster.YRows;
            grid.Points = new List<GridPoint>(grid.XCols * grid.YRows);
            for (var i = 0; i < grid.XCols * grid.YRows; i++)
            {
                var (x, y, xPos, yPos, xRadius, yRadius) = GridCoordinateCalculators.CalcXY(i, grid.XCols, grid.YRows, grid.Xlo, grid.Xhi, grid.Ylo, grid.Yhi);
                var value = gridRaster[xPos, yPos];
                grid.Points.Add(new GridPoint(x, y, value, value, xPos, yPos, xRadius, yRadius));
            }

            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);
        }

        /// <summary>
        /// Each point of a clone takes the raster value at its position.
        /// </summary>
        public static Grid CloneAndReplaceGridValuesWithThis2DArray(this Grid grid, GridRaster gridRaster)
        {
            var clone = GridCloner.Clone(grid);
            foreach (var p in clone.Points)
            {
                p.Value = gridRaster[p.XPos, p.YPos];
            }

            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(clone);
            return clone;
        }

        /// <summary>
        /// Each point of a clone takes the blob number of the pixel at its position.
        /// </summary>
        public static Grid CloneAndReplaceGridValuesWithThis2DCRRasterPixelArray(Grid grid, CR_RasterPixel[,] pixels)
        {
            var clone = GridCloner.Clone(grid);
            foreach (var p in clone.Points)
            {
                p.Value = pixels[p.XPos, p.YPos].blobNumber;
            }

            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(clone);
            return clone;
        }

        public static Grid CloneAndReplaceValueWithAnother(Grid grid, double valueToReplace, double replacement)
        {
            var clone = GridCloner.Clone(grid);
            foreach (var p in clone.Points)
            {
                if (p.Value == valueToReplace)
                {
                    p.Value = replacement;
                }
            }

            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(clone);
            return clone;
        }
    }
}

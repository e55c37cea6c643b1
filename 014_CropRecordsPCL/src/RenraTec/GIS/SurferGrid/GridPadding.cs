/*
 * Returns a clone whose values come from the grid's raster after PadHomogenized2DArrayByOnePixel
 * with homogenizedValue. The clone's point list is rebuilt from the grid's 2D point collection,
 * with each point's value overwritten from the padded raster.
 */
using RenraTec.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid;

namespace RenraTec.GIS.SurferGrid
{
    public static class GridPadding
    {
        public static Grid CloneAndPadHomogenizedGridByOnePixel(this Grid grid, double homogenizedValue)
        {
			Grid gridClone = GridCloner.Clone(grid);
			GridPoint2DCollection gridPoints = grid.Make2DPointArrayByReferenceFromGridParallel();
			GridRaster gridRaster = grid.MakeGridRaster();
			gridRaster = gridRaster.PadHomogenized2DArrayByOnePixel(homogenizedValue);
            gridClone.Points = new System.Collections.Generic.List<GridPoint>();
			// Points are added column by column, with x outer and y inner.
			for (int i = 0; i < gridClone.XCols; i++)
            {
                for(int j = 0; j < gridClone.YRows; j++)
                {
					gridPoints[i, j].Value = gridRaster[i, j];
                    gridClone.Points.Add(gridPoints[i, j]);
                }

            }
			return gridClone;
        }
    }
}

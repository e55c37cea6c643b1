using System;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.GIS;

namespace RenraTec.GIS.SurferGrid
{
    public static class GridOverlayerWhereGridBoundsDontMatch
    {
        /// <summary>
        /// Samples the source grid at the centre of each destination cell; cells outside the source
        /// bounds become null.
        /// </summary>
        public static T CloneAndTransformToDestinationGridBounds<T>(this T sourceGrid, Grid destinationGrid) where T : Grid, new()
        {
            var destinationGridClone = GridCloner.Clone<T>(destinationGrid);

            var sourceGridRaster = sourceGrid.MakeGridRaster();

            // Each iteration writes only its own point and reads the shared raster.
            System.Threading.Tasks.Parallel.ForEach(destinationGridClone.Points, p =>
            {
                p.UpdateGridPointFromSourceGrid2(destinationGrid, sourceGrid, sourceGridRaster);
            });
            destinationGridClone.UpdateValueLowAndValueHigh();
            return destinationGridClone;
        }
        private static void UpdateGridPointFromSourceGrid(this GridPoint gridPoint,
            Grid destinationGrid, Grid sourceGrid, GridRaster rr)
        {
            var gpsX = gridPoint.XGPS;
            var gpsY = gridPoint.YGPS;
            LatLngUTMConverter g = new LatLngUTMConverter();
            UTMPoint u = g.convertLatLngToUtm(gpsY, gpsX);
            var (cX, cY) = sourceGrid.UTMToXY(u);
            if (cX == -1 || cY == -1)
            {
                gridPoint.Value = destinationGrid.NullValueFloat;
                return;    
            }
            //convert cX and cY to i and j 
            gridPoint.Value = rr[cX, cY];
        }
        private static void UpdateGridPointFromSourceGrid2(this GridPoint gridPoint,
            Grid destinationGrid, Grid sourceGrid, GridRaster rr)
        {
            // Loaded grid points already sit at their cell centres, so the point is sampled as is.
            var x = gridPoint.X;
            var y = gridPoint.Y;
            var (cX, cY) = GetPositionInSourceGridRaster(x, y, sourceGrid);
            // A -1 position on either axis marks a point outside the source bounds.
            if (cX <= -1 || cY <= -1)
            {
                gridPoint.Value = destinationGrid.NullValueFloat;
                return;
            }
            //convert cX and cY to i and j 
            //no need to transpose here because of the way GridRasters work
            gridPoint.Value = rr[cX, cY];
        }
        private static (int x, int y) GetPositionInSourceGridRaster(double x, double y, Grid sourceGrid)
        {
            return (GetSourceRasterXPosition(sourceGrid, x), GetSourceRasterYPosition(sourceGrid,y));
        }
        /// <summary>
        /// Maps X linearly onto columns 0 to XCols-1, e.g. Xlo 0, Xhi 100 and 11 columns put x 45
        /// at column round(4.5) = 4, rounded to even.
        /// </summary>
        private static int GetSourceRasterXPosition(Grid sourceGrid, double x)
        {
            if(x < sourceGrid.Xlo)
                return -1;
            if(x > sourceGrid.Xhi)
                return -1;
            //important: (XCols -1) and (YRows-1) because of zero-based index.
            return (int) Math.Round((sourceGrid.XCols - 1) * (x - sourceGrid.Xlo) / (sourceGrid.Xhi - sourceGrid.Xlo));
        }
        /// <summary>
        /// Rows count down from Yhi, so y equal to Yhi is row 0 and y equal to Ylo is the last row.
        /// </summary>
        private static int GetSourceRasterYPosition(Grid sourceGrid, double y)
        {
            if (y < sourceGrid.Ylo)
                return -1;
            if (y > sourceGrid.Yhi)
                return -1;
            //Y declines, so have to flip the equation to get a positive number
            return (int) Math.Round((sourceGrid.YRows - 1) * (sourceGrid.Yhi - y) / (sourceGrid.Yhi - sourceGrid.Ylo));
        }
   }
}

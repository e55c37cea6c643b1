using System;
using System.Linq;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridXYFinder
    {
        /// <summary>
        /// The column and row of the cell holding a UTM position, rows counting down from Yhi;
        /// (-1, -1) when it lies outside the grid.
        /// </summary>
        public static (int X, int Y) UTMToXY(this Grid grid, UTMPoint utmPoint)
        {
            var x = (int)Math.Floor((utmPoint.Easting - grid.Xlo) / (grid.Xhi - grid.Xlo) * grid.XCols);
            var y = (int)Math.Floor((grid.Yhi - utmPoint.Northing) / (grid.Yhi - grid.Ylo) * grid.YRows);
            if (!GridPointArrayIndexValidityChecker.IsValid2DLookupReference(grid, x, y))
            {
                return (-1, -1);
            }

            return (x, y);
        }

        /// <summary>
        /// The value of the cell at a GPS position, taken in the grid's own UTM zone; the grid's
        /// null value when the position is outside the grid or its cell holds no point.
        /// </summary>
        public static double WhatIsThePixelValueOfThisGPSLocationWithinThisGrid(Grid grid, double lat, double lon)
        {
            var utmPoint = new LatLngUTMConverter().convertLatLngToUtm(lat, lon, grid.UTMZone);
            var (x, y) = grid.UTMToXY(utmPoint);
            var point = grid.Points.FirstOrDefault(p => p.XPos == x && p.YPos == y);
            return point?.Value ?? grid.NullValueFloat;
        }
    }
}

/*
 * Builds a grid from scattered points whose X and Y are longitude and latitude. The bounding box
 * is measured in metres with CoordinateSharp and then divided into square-ish pixels of the given
 * resolution. Each point's value is added into its pixel, or spread over a rectangle or circle of
 * nearby pixels, with per-pixel counts. Each pixel is then averaged and placed as a GridPoint at
 * its UTM easting and northing. After the extents and value range are updated, the row indices are
 * flipped vertically.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoordinateSharp;

namespace CropRecordsPCL.GIS.SurferGrid
{
    /// <summary>
    /// Chooses how a point's value is spread: over a circle, a rectangle, or only its own pixel.
    /// </summary>
    public enum PointSpreadType
    {
        Circle,
        Rectangle,
        Point
    }

    public static class GridFromPointCloudFactory
    {
        /// <summary>
        /// Note this makes the default corner of the grid at the bottom left - more convenient to work with, but not ADMS.
        /// Does not yet handle points spread by radius properly, creates holes when zooming in above .15m or so. 
        /// </summary>
        /// <param name="g"></param>
        /// <returns></returns>
        public static Grid MakeGridFromPointCloud(List<GridPoint> points, double pixelResolution, double radiusOfPointSpread, PointSpreadType pointType)
        {
            // Fewer than three points is rejected before any extents are taken.
            if (points.Count < 3) throw new Exception("You really need at least 3 points to make up a grid.");
            // A zero or negative resolution is rejected here, before it is used as a divisor
            // below.
            if (pixelResolution <= 0) throw new Exception("Pixel Resolution must be positive.");

            var newGrid = new Grid();
            // Starting high bounds at MinValue and low bounds at MaxValue lets the first point set
            // all four extents.
            var xHi = Double.MinValue;
            var xLo = Double.MaxValue;
            var yHi = Double.MinValue;
            var yLo = Double.MaxValue;
            foreach (var p in points)
            {
                if (p.X > xHi) xHi = p.X;
                if (p.X < xLo) xLo = p.X;
                if (p.Y > yHi) yHi = p.Y;
                if (p.Y < yLo) yLo = p.Y;
            }
            // The raw longitude/latitude extents are stored on the grid before any pixel work.
            newGrid.XhiGPS = xHi;
            newGrid.XloGPS = xLo;
            newGrid.YhiGPS = yHi;
            newGrid.YloGPS = yLo;

            // CoordinateSharp takes latitude first, so Y is passed as latitude and X as longitude
            // for each corner.
            var northWest = new Coordinate(yLo, xHi);
            var northEast = new Coordinate(yLo, xLo);
            var southWest = new Coordinate(yHi, xHi);
            var southEast = new Coordinate(yHi, xLo);

            var distanceNorthWestNorthEast = northWest.Get_Distance_From_Coordinate(northEast);
            var distanceSouthWestSouthEast = southWest.Get_Distance_From_Coordinate(southEast);


            var distanceNorthWestSouthWest = northWest.Get_Distance_From_Coordinate(southWest);
            var distanceNorthEastSouthEast = northEast.Get_Distance_From_Coordinate(southEast);

            // we want the largest of the above, just in case we are on a non-square field, to create our grid.
            var maxTallDistance = Math.Max(distanceNorthWestSouthWest.Meters, distanceNorthEastSouthEast.Meters);
            var maxWideDistance = Math.Max(distanceNorthWestNorthEast.Meters, distanceSouthWestSouthEast.Meters);

            var nPixelsTall = maxTallDistance / pixelResolution;
            var nPixelsWide = maxWideDistance / pixelResolution;

            // Counts are rounded up. For example, 101 m at 2 m resolution is 50.5 and becomes 51
            // pixels.
            var nPixelsTallInt = Convert.ToInt32(Math.Ceiling(nPixelsTall));
            var nPixelsWideInt = Convert.ToInt32(Math.Ceiling(nPixelsWide));

            // init the values and counts
            var values = new double[nPixelsWideInt, nPixelsTallInt];
            var counts = new int[nPixelsWideInt, nPixelsTallInt];

            // we need to come up with distance per pixel.
            var distanceOfXperPixel = (xHi - xLo) / nPixelsWideInt;
            var distanceOfYperPixel = (yHi - yLo) / nPixelsTallInt;

            // make coordinates over to the right a pixel so we can get 
            var northWest1Over = new Coordinate(yLo, xLo + distanceOfXperPixel);
            var northWest1Down = new Coordinate(yLo + distanceOfYperPixel, xLo);
            var distUnitA = northEast.Get_Distance_From_Coordinate(northWest1Over);
            var distUnitB = northEast.Get_Distance_From_Coordinate(northWest1Down);

            // these magic numbers just say - this many units need to checked in addition to center of list in x and y direction
            var offsetX = Convert.ToInt32(Math.Ceiling(radiusOfPointSpread / distUnitA.Meters));
            var offsetY = Convert.ToInt32(Math.Ceiling(radiusOfPointSpread / distUnitB.Meters));

            var linesofpixelsymmetry = 0;

            //these are the magic formulas
            foreach (var p in points)
            {
                var (indX, indY) = ThematicRanges.GridCoordinateCalculators.CalcXYOfArrayGivenGPSPointAndExtentsAndNumPixelsInXAndY(p.X, p.Y, xHi, yHi, xLo, yLo, nPixelsWideInt, nPixelsTallInt);

                // A non-positive radius falls back to single-pixel mode whatever shape was asked
                // for.
                if (radiusOfPointSpread <= 0 || pointType == PointSpreadType.Point)
                {
                    values[indX, indY] += p.Value;
                    counts[indX, indY] += 1;
                }
                else
                {
                    if (pointType == PointSpreadType.Rectangle)
                    {
                        for (var xAdd = -offsetX; xAdd <= offsetX; xAdd++)
                        {
                            for (var yAdd = -offsetY; yAdd <= offsetY; yAdd++)
                            {
                                var xPos = xAdd + indX;
                                var yPos = yAdd + indY;
                                // Window cells outside the array are skipped, so points near the
                                // edge spread only inward.
                                if (IsValid2DArrayLookupReference(xPos, yPos, nPixelsWideInt, nPixelsTallInt))
                                {
                                    values[xPos, yPos] += p.Value;
                                    counts[xPos, yPos] += 1;
                                }
                            }
                        }
                    }
                    else if (pointType == PointSpreadType.Circle)
                    {
                        for (var xAdd = -offsetX; xAdd <= offsetX; xAdd++)
                        {
                            for (var yAdd = -offsetY; yAdd <= offsetY; yAdd++)
                            {
                                var xPos = xAdd + indX;
                                var yPos = yAdd + indY;
                                if (IsValid2DArrayLookupReference(xPos, yPos, nPixelsWideInt, nPixelsTallInt))
                                {
                                    var distanceX = Math.Abs(xAdd) * distUnitA.Meters; //x distance
                                    var distanceY = Math.Abs(yAdd) * distUnitB.Meters; //y distance

                                    // Only cells whose centre offset is strictly inside the radius
                                    // are included, measured in metres from the pixel-length
                                    // estimates.
                                    if (Math.Sqrt(distanceX * distanceX + distanceY * distanceY) < radiusOfPointSpread)
                                    {
                                        values[xPos, yPos] += p.Value;
                                        counts[xPos, yPos] += 1;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Reached only for an enum value other than the three defined ones when
                        // the radius is positive.
                        throw new Exception("Undefined point type supplied of " + pointType.ToString());
                    }
                    linesofpixelsymmetry++;
                }
            }

            

            // The calculator returns latitude first, then longitude.
            var (originY, originX) = ThematicRanges.GridCoordinateCalculators.CalcOriginGPSCoordinatesOfArrayGivenGPSPointAndExtentsAndNumPixelsInXAndY(xHi, yHi, xLo, yLo, nPixelsWideInt, nPixelsTallInt);

            var originX1 = originX;
            var originY1 = originY;
            var distPerPixelX = (xHi - xLo) / nPixelsWideInt;
            var distPerPixelY = (yHi - yLo) / nPixelsTallInt;


            // We need to convert from Lat Long to UTM here 
            var g = new LatLngUTMConverter();
            // The UTM zone and letter are taken from the origin alone and applied to the whole
            // grid.
            var utmZone = g.convertLatLngToUtm(originY, originX);

            newGrid.UTMZone = utmZone.ZoneNumber;
            newGrid.UTMZoneLetter = utmZone.ZoneLetter;
            newGrid.Units = "m";
            newGrid.XCols = nPixelsWideInt;
            newGrid.YRows = nPixelsTallInt;
            newGrid.Points = new List<GridPoint>();
            for (int x = 0; x < nPixelsWideInt; x++)
            {
                for (int y = 0; y < nPixelsTallInt; y++)
                {
                    double zVal = 0;
                    // A pixel whose summed value is exactly zero becomes null. That includes
                    // pixels that received only zero values or values that cancel out, not just
                    // empty pixels.
                    if (values[x, y] == 0)
                    {
                        zVal = newGrid.NullValueFloat;
                    }
                    else
                    {
                        // Otherwise the pixel gets the average of the values that reached it.
                        zVal = values[x, y] / counts[x, y];
                    }
                    // Each pixel's latitude/longitude is the origin plus index times the degree
                    // step. It is then converted to UTM so the point stores easting and northing.
                    var y2 = originY1 + (y * distPerPixelY);
                    var x2 = originX1 + (x * distPerPixelX);
                    var UTM = g.convertLatLngToUtm(y2, x2); // we need easting and northing
                    var nY = UTM.Northing;
                    var eX = UTM.Easting;

                    // Points are added column by column, x outer and y inner, and both radii are
                    // set to the pixel resolution.
                    newGrid.Points.Add(new GridPoint(eX, nY, zVal, zVal, x, y, pixelResolution, pixelResolution));
                }
            }

            newGrid.UpdateXloAndXhi();
            newGrid.UpdateYloAndYhi();
            newGrid.UpdateValueLowAndValueHigh();

            // Run last, so the extents above are computed from unflipped rows; only the YPos
            // values change.
            newGrid.VerticallyFlipFieldJustXColsAndYRowsDoNotAlterNorthingEastingLocations();

            return newGrid;
        }

        /// <summary>
        /// Returns true only for 0 &lt;= x &lt; boundsX and 0 &lt;= y &lt; boundsY.
        /// </summary>
        private static bool IsValid2DArrayLookupReference(int x, int y, int boundsX, int boundsY)
        {
            if (x < 0) return false;
            if (y < 0) return false;
            if (x < boundsX && y < boundsY) return true;
            return false;
        }

        /// <summary>
        /// this alters nothing in regards to actual locations, just updates the XY POS so we have a proper ordering.
        /// </summary>
        /// <param name="grid"></param>
        private static void VerticallyFlipFieldJustXColsAndYRowsDoNotAlterNorthingEastingLocations(this Grid grid)
        {
            foreach (var p in grid.Points)
            {
                var oldYPos = p.YPos;
                // For example, with 10 rows, row 0 becomes 9 and row 9 becomes 0.
                var newYPos = grid.YRows - 1 - oldYPos;
                p.YPos = newYPos;
            }
        }
    }
}

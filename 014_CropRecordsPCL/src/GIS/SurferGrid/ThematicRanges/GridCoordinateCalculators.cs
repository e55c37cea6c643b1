/*
 * Converts between map coordinates and cell positions of a regular grid laid over a rectangular
 * extent. Cell width and height are the extent divided by the number of columns and rows. The
 * methods give the centre of the first cell, the column and row holding a point, and the centre
 * and half-size of the cell at a linear index. Another method finds the lookup-table cell whose
 * box contains a point.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.GIS.SurferGrid.ThematicRanges
{
    public class GridCoordinateCalculators
    {

        /// <summary>
        /// Returns the centre of the lowest-x, lowest-y cell, with Y first. Example: x from 0 to 10
        /// over 10 columns gives a width of 1 and an origin x of 0.5.
        /// </summary>
        public static (double OriginYCoord, double OriginXCoord) CalcOriginGPSCoordinatesOfArrayGivenGPSPointAndExtentsAndNumPixelsInXAndY(double maxX, double maxY, double minX, double minY, int numPixelsInX, int numPixelsInY)
        {
            double wXRange = maxX - minX;
            double wYRange = maxY - minY;
            double wXRes = (wXRange) / numPixelsInX;
            double wYRes = (wYRange) / numPixelsInY;

            double originXCoord = minX + wXRes / 2.0;
            double originYCoord = minY + wYRes / 2.0;
            return (originYCoord, originXCoord);
        }

        /// <summary>
        /// Cacluate the array coordinates of a point given it's GPS coordinates, and data extents and array size
        /// </summary>
        public static (int X, int Y) CalcXYOfArrayGivenGPSPointAndExtentsAndNumPixelsInXAndY(double gpsX,
                                                                                            double gpsY,
                                                                                            double maxX,
                                                                                            double maxY,
                                                                                            double minX,
                                                                                            double minY,
                                                                                            int numPixelsInX,
                                                                                            int numPixelsInY)
        {
            double wXRange = maxX - minX;
            double wYRange = maxY - minY;
            double wXRes = wXRange / numPixelsInX;
            double wYRes = wYRange / numPixelsInY;
            // Offsets from the lower-left corner, measured in cell units, are floored to whole
            // indexes; for example x from 0 to 10 over 10 columns puts x 3.7 in column 3.
            double wgpsX = (gpsX - minX) / wXRes;
            double wgpsY = (gpsY - minY) / wYRes;
            int lonIndex = Convert.ToInt32(Math.Floor(wgpsX));
            int latIndex = Convert.ToInt32(Math.Floor(wgpsY));

            // A point exactly on the upper edge gives index n, so it is pulled back into the last
            // cell. Other points outside the extent keep indexes below 0 or above n-1.
            if (lonIndex == numPixelsInX) lonIndex--;
            if (latIndex == numPixelsInY) latIndex--;

            return new ValueTuple<int, int>(lonIndex, latIndex);
        }


        /// <summary>
        /// Treats bytePosition as a row-major index and flips the row, so stored row 0 ends up at
        /// the lowest y and the returned YPosition counts rows down from yHi. Example: 4 columns
        /// and 3 rows over x 0-4 and y 0-3, with position 1, give column 1, flipped row 2, centre
        /// (1.5, 0.5) and radii 0.5.
        /// </summary>
        public static (double XCoord, double YCoord, int XPosition, int YPosition, double XRadius, double YRadius) CalcXY(int bytePosition, int xCols, int yRows, double xLo, double xHi, double yLo, double yHi)
        {
            int yPos;
            int xPos = bytePosition % xCols;
            yPos = bytePosition / xCols;
            yPos = (yRows - yPos - 1);
            double xRange = xHi - xLo;
            double yRange = yHi - yLo;
            double xRes = xRange / xCols;
            double yRes = yRange / yRows;
            double radX = xRes / 2;
            double radY = yRes / 2;
            double XCoord = (xPos * xRes) + xRes / 2;
            double YCoord = (yPos * yRes) + yRes / 2;
            double XCoordOut = XCoord + xLo;
            YCoord = yHi - YCoord;
            return new ValueTuple<double, double, int, int, double, double>(XCoordOut, YCoord, xPos, yPos, radX, radY);
        }



        /// <summary>
        /// Finds the candidate lookup-table cell by counting cell steps from the table's [0,0]
        /// entry, x to the right and y downwards. It returns that cell only if the point lies
        /// inside the cell's box, so the list holds zero or one point. Example: first point (100,
        /// 200), resolution 10 and point (123, 178) give steps 2.3 and 2.2, both rounding to 2, so
        /// cell [2, 2] is tested.
        /// </summary>
        public static List<GridPoint> FindPointIn2DArray(GridPoint p, Grid g, GridPoint2DCollection lookupTable)
        {
            List<GridPoint> pointsInBounds = new List<GridPoint>();
            int wLengthX = lookupTable.NumXColumns;
            int wLengthY = lookupTable.NumYRows;
            GridPoint wFirstGridPoint =lookupTable[0, 0];
            GridPoint wLastGridPoint = lookupTable[wLengthX - 1, wLengthY - 1];


            double wXMaxGridPoint = wFirstGridPoint.X;
            double wYMaxGridPoint = wFirstGridPoint.Y;
            double wXMinGridPoint = wLastGridPoint.X; ;
            double wYMinGridPoint = wLastGridPoint.Y;

            double xAdjustment = p.X - wFirstGridPoint.X;
            double yAdjustment = wFirstGridPoint.Y - p.Y;
            int xStapi = 0;
            int ystapi = 0;

            xStapi = Convert.ToInt32(Math.Round(Math.Abs(xAdjustment / g.XResolution)));
            ystapi = Convert.ToInt32(Math.Round(Math.Abs(yAdjustment / g.YResolution)));

            // Steps beyond the table's size mean the point is past the last column or row, so an
            // empty list is returned before the table is indexed.
            if (ystapi >= wLengthY) return pointsInBounds;
            if (xStapi >= wLengthX) return pointsInBounds;


            GridPoint wSampleGridPoint = lookupTable[xStapi, ystapi];
            double origX = wSampleGridPoint.X;
            double origY = wSampleGridPoint.Y;
            // Radii are taken as absolute values so the box stays the right way round even when a
            // radius is stored negative.
            double wOrigXR = Math.Abs(wSampleGridPoint.XRadius);
            double wOrigXLo = wSampleGridPoint.X - wOrigXR;
            double wOrigXHi = wSampleGridPoint.X + wOrigXR;
            double wOrigYR = Math.Abs(wSampleGridPoint.YRadius);
            double wOrigYLo = wSampleGridPoint.Y - wOrigYR;
            double wOrigYHi = wSampleGridPoint.Y + wOrigYR;
            bool within=IsPointWithinBounds(wOrigXLo, wOrigXHi, wOrigYLo, wOrigYHi, p.X, p.Y);
            if (within) pointsInBounds.Add(wSampleGridPoint);
            return pointsInBounds;

        }

        /// <summary>
        /// All four edges are inclusive, so a point on the shared edge of two cells is inside both.
        /// </summary>
        public static bool IsPointWithinBounds(double origXLo, double origXHi, double origYLo, double origYHi, double newX, double newY)
        {

            bool isWithinBounds = false;
            if (origXLo <= newX && newX <= origXHi && origYLo <= newY && newY <= origYHi) isWithinBounds = true;
            return isWithinBounds;
        }
    }
}

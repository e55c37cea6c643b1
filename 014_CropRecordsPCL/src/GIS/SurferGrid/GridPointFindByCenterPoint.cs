/*
 * Locates grid points around a coordinate using a 2D lookup table whose [0,0] entry is the origin.
 * Both finders divide the coordinate's offset from that origin by the grid resolution and round it
 * to get a table index. X grows to the right, and the row index grows as Y falls. The centre-point
 * finder then spreads outward from that cell, collecting points whose centres lie in a rectangle.
 * FindPointIn2DArray returns the indexed cell only if the coordinate lies inside that cell's own
 * extent.
 */
using System;
using System.Collections.Generic;
using NLog;

namespace CropRecordsPCL.GIS.SurferGrid;

public static class GridPointFindByCenterPoint
{
    public static List<GridPoint> FindPointsByCenterPointWithinThisDistanceOrPixels(
        this GridPoint p,
        double xRadius,
        double yRadius,
        string units,
        Grid g, 
        GridPoint[,] lookupTable,
        string overlayOrMergeOperation)
    {
        var pxlist = new List<GridPoint>();

        var xLo = 0.0;
        var xHi = 0.0;
        var yLo = 0.0;
        var yHi = 0.0;

        var origXRadius = 0.0;
        var origYRadius = 0.0;
        // The search box's half-widths come from one of three branches. With "pixels" the radius
        // counts cells, so a radius of 3 on a resolution of 10 gives a half-width of 15. This
        // branch is tested first, so it wins even when the operation is "overlay".
        if (units == "pixels")
        {
            origXRadius = Math.Abs(xRadius * g.XResolutionDalvoria / 2);
            origYRadius = Math.Abs(yRadius * g.YResolutionDalvoria / 2);
            xLo = p.X - origXRadius;
            xHi = p.X + origXRadius;
            yLo = p.Y - origYRadius;
            yHi = p.Y + origYRadius;
        }
        else if (units == "meters" && overlayOrMergeOperation != "overlay")
        {
            // With "meters" and any operation other than "overlay", the radius is used directly as
            // the half-width.
            origXRadius = Math.Abs(xRadius);
            origYRadius = Math.Abs(yRadius);
            
            xLo = p.X - origXRadius;
            xHi = p.X + origXRadius;
            yLo = p.Y - origYRadius;
            yHi = p.Y + origYRadius;
        }
        else if (overlayOrMergeOperation == "overlay")
        {
            // With "overlay" and any units other than "pixels", the box is one cell wide, centred
            // on the point.
            origXRadius = Math.Abs(g.XResolutionDalvoria / 2);
            origYRadius = Math.Abs(g.YResolutionDalvoria / 2);
                
            xLo = p.X - origXRadius;
            xHi = p.X + origXRadius;
            yLo = p.Y - origYRadius;
            yHi = p.Y + origYRadius;
        }
        else
        {
            // Any other combination logs and throws. The comparisons are case-sensitive, so
            // "Meters" or "Pixels" also lands here.
            var msg = "SWAT MAPS ERROR: FindPointsByCenterPointWithinThisDistanceOrPixels: Units not specified Correctly. 'Pixels' or 'Meters' are the only allowed units at the moment.";
            LogManager.GetCurrentClassLogger().Error(msg);
            throw new Exception(msg);
        }

        // Dimension 0 is columns (X) and dimension 1 is rows (Y), matching the [XPos, YPos] order
        // the tables are filled in.
        var xDimLen = lookupTable.GetLength(0);
        var yDimLen = lookupTable.GetLength(1);
            
        var p1 = lookupTable[0, 0];
        var p2 = lookupTable[xDimLen - 1, yDimLen - 1];

        // dY is reversed because row 0 holds the highest Y. Example: origin X 100, resolution 10
        // and p.X 125 give 2.5, which Math.Round rounds to even, so column 2.
        var dX = p.X - p1.X;
        var dY = p1.Y - p.Y;
        var xIndex = 0;
        var yIndex = 0;
        xIndex = Convert.ToInt32(Math.Round(Math.Abs(dX / g.XResolution)));
        yIndex = Convert.ToInt32(Math.Round(Math.Abs(dY / g.YResolution)));
        // A coordinate past the last row or column returns an empty list instead of indexing out
        // of range.
        if (yIndex >= yDimLen)
            return pxlist;
        if (xIndex >= xDimLen)
            return pxlist;
        var pxx = lookupTable[xIndex, yIndex];

        var xx = pxx.X;
        var yy = pxx.Y;

            
        var ddx = p.X - pxx.X;
        var ddy = p.Y - pxx.Y;
        var dxx = Math.Abs(ddx);
        var dyy = Math.Abs(ddy);
            

        // Nothing is collected unless the nearest cell's own centre is inside the box.
        if (IsPointWithinBounds(xLo, xHi, yLo, yHi, pxx.X, pxx.Y))
        {
            //get mid point
            pxlist.Add(pxx);
            var midPoint = pxx;

            //find dn on y
            if (pxx.YPos - 1 >= 0)
            {
                // Walks down the centre column toward row 0 until a centre leaves the box or the
                // edge is reached. The first miss ends the walk, since the box is a rectangle.
                var nextpoint = lookupTable[pxx.XPos, pxx.YPos - 1];
                while (IsPointWithinBounds(xLo, xHi, yLo, yHi, nextpoint.X, nextpoint.Y))
                {
                    pxlist.Add(nextpoint); //dn
                    if (nextpoint.YPos - 1 < 0)
                        break;
                    nextpoint = lookupTable[nextpoint.XPos, nextpoint.YPos - 1];
                }
            }
            //find up on y
            if (pxx.YPos + 1 < yDimLen)
            {
                // The same walk upward, stopping at the last row.
                var nextpoint = lookupTable[pxx.XPos, pxx.YPos + 1];
                while (IsPointWithinBounds(xLo, xHi, yLo, yHi, nextpoint.X, nextpoint.Y))
                {
                    pxlist.Add(nextpoint); //up
                    if (nextpoint.YPos + 1 >= yDimLen)
                        break;
                    nextpoint = lookupTable[nextpoint.XPos, nextpoint.YPos + 1];
                }
            }

            //find right point and then up down from there
            if (midPoint.XPos + 1 < xDimLen)
            {
                // Moves right one column at a time from the centre row. Each column in the box
                // gets its own down and up walks, and the first column whose centre-row point is
                // outside ends the sweep. Since walks start beside the point already added, no
                // point is added twice.
                pxx = lookupTable[midPoint.XPos + 1, midPoint.YPos];
                while (IsPointWithinBounds(xLo, xHi, yLo, yHi, pxx.X, pxx.Y))
                {
                    pxlist.Add(pxx); //right
                    if (pxx.YPos - 1 >= 0)
                    {
                        var nextpoint = lookupTable[pxx.XPos, pxx.YPos - 1];
                        while (IsPointWithinBounds(xLo, xHi, yLo, yHi, nextpoint.X, nextpoint.Y))
                        {
                            pxlist.Add(nextpoint); //dn
                            if (nextpoint.YPos - 1 < 0)
                                break;
                            nextpoint = lookupTable[nextpoint.XPos, nextpoint.YPos - 1];
                        }
                    }

                    if (pxx.YPos + 1 < yDimLen)
                    {
                        var nextpoint = lookupTable[pxx.XPos, pxx.YPos + 1];
                        while (IsPointWithinBounds(xLo, xHi, yLo, yHi, nextpoint.X, nextpoint.Y))
                        {
                            pxlist.Add(nextpoint); //up
                            if (nextpoint.YPos + 1 >= yDimLen)
                                break;
                            nextpoint = lookupTable[nextpoint.XPos, nextpoint.YPos + 1];
                        }
                    }
                    if (pxx.XPos + 1 >= xDimLen)
                        break;
                    pxx = lookupTable[pxx.XPos + 1, pxx.YPos];
                }
            }

            //find left point and then up down from there
            if (midPoint.XPos - 1 >= 0)
            {
                // Mirror of the right sweep, starting one column left of the centre so the centre
                // column is not repeated.
                pxx = lookupTable[midPoint.XPos - 1, midPoint.YPos];
                while (IsPointWithinBounds(xLo, xHi, yLo, yHi, pxx.X, pxx.Y))
                {
                    pxlist.Add(pxx); //left
                    if (pxx.YPos - 1 >= 0)
                    {
                        var nextpoint = lookupTable[pxx.XPos, pxx.YPos - 1];
                        while (IsPointWithinBounds(xLo, xHi, yLo, yHi, nextpoint.X, nextpoint.Y))
                        {
                            pxlist.Add(nextpoint); //dn
                            if (nextpoint.YPos - 1 < 0)
                                break;
                            nextpoint = lookupTable[nextpoint.XPos, nextpoint.YPos - 1];
                        }
                    }
                    if (pxx.YPos + 1 < yDimLen)
                    {
                        var nextpoint = lookupTable[pxx.XPos, pxx.YPos + 1];
                        while (IsPointWithinBounds(xLo, xHi, yLo, yHi, nextpoint.X, nextpoint.Y))
                        {
                            pxlist.Add(nextpoint); //up
                            if (nextpoint.YPos + 1 >= yDimLen)
                                break;
                            nextpoint = lookupTable[nextpoint.XPos, nextpoint.YPos + 1];
                        }
                    }
                    if (pxx.XPos - 1 < 0)
                        break;
                    pxx = lookupTable[pxx.XPos - 1, pxx.YPos];
                }
            }

        }
        return pxlist;
    }
    /// <summary>
    /// Resolves p to the nearest cell exactly as above, then keeps that cell only if p lies inside
    /// it. The result is either empty or has one element.
    /// </summary>
    public static List<GridPoint> FindPointIn2DArray(GridPoint p, Grid g, GridPoint[,] lookupTable)
    {
        var pxlist = new List<GridPoint>();
        var xDimLen = lookupTable.GetLength(0);
        var yDimLen = lookupTable.GetLength(1);
            
        var p1 = lookupTable[0, 0];
        var p2 = lookupTable[xDimLen - 1, yDimLen - 1];

        var dX = p.X - p1.X;
        var dY = p1.Y - p.Y;
        var xIndex = 0;
        var yIndex = 0;
        xIndex = Convert.ToInt32(Math.Round(Math.Abs(dX / g.XResolution)));
        yIndex = Convert.ToInt32(Math.Round(Math.Abs(dY / g.YResolution)));
        if (yIndex >= yDimLen)
            return pxlist;
        if (xIndex >= xDimLen)
            return pxlist;

        var pxx = lookupTable[xIndex, yIndex];
        var xx = pxx.X;
        var yy = pxx.Y;

        //calc bounds
        var xLo = pxx.X - Math.Abs(pxx.XRadius);
        var xHi = pxx.X + Math.Abs(pxx.XRadius);
        var yLo = pxx.Y - Math.Abs(pxx.YRadius);
        var yHi = pxx.Y + Math.Abs(pxx.YRadius);

            

        // The cell's extent is its centre plus or minus XRadius and YRadius, so a point exactly on
        // an edge counts as inside.
        if (IsPointWithinBounds(xLo, xHi, yLo, yHi, p.X, p.Y))
        {
            pxlist.Add(pxx);
        }
        return pxlist;
    }

    /// <summary>
    /// Inclusive on all four edges. If a low bound exceeds its high bound, nothing matches.
    /// </summary>
    public static bool IsPointWithinBounds(double origXLo, double origXHi, double origYLo, 
        double origYHi, double newX, double newY)
    {
        if (newX >= origXLo && newX <= origXHi )
        {
            if (newY >= origYLo && newY <= origYHi)
                return true;
        }
        return false;
    }
}

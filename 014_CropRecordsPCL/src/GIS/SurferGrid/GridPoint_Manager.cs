
/*
 * Derives a point's map position from its cell index and the grid's extent, and compares points
 * field by field.
 */
namespace CropRecordsPCL.GIS.SurferGrid;

public static class GridPoint_Manager
{
    /// <summary>
    /// Uses the cell centre: with Xlo 0, Xhi 100 and 10 columns, XPos 2 gives easting 25. Rows
    /// count from the top, so YPos 0 of 10 rows spanning Ylo 0 to Yhi 100 gives northing 95.
    /// </summary>
    public static UTMPoint GetCenterUTMPoint(this GridPoint gridPoint, Grid grid)
    {
        var xLen = grid.Xhi - grid.Xlo;
        var currXLen = (gridPoint.XPos + 0.5) / grid.XCols;
        var easting = grid.Xlo + xLen * currXLen;

        var yLen = (grid.Yhi - grid.Ylo);
        var currYLen = (gridPoint.YPos + 0.5) / grid.YRows;
        var northing = (grid.Ylo + yLen * (1 - currYLen)); // Identify row location in lowerLeft coor system. Add it to ylo.
        return new UTMPoint(easting, northing, grid.UTMZone, true);
    }
    public static CRLatLon GetCenterCRLatLon(this GridPoint gridPoint, Grid grid)
    {
        return gridPoint.GetCenterUTMPoint(grid).ToCRLatLon();
    }
    /// <summary>
    /// Ignores XGPS and YGPS. GridPoint's instance IsIdenticalTo takes precedence for
    /// p1.IsIdenticalTo(p2), so this one runs only when called as GridPoint_Manager.IsIdenticalTo.
    /// </summary>
    public static bool IsIdenticalTo(this GridPoint p1, GridPoint p2)
    {
        var retval = true;

        if (p1.TypeOfPoint != p2.TypeOfPoint) retval = false;
        if (p1.Value != p2.Value) retval = false;
        if (p1.X != p2.X) retval = false;
        if (p1.XPos != p2.XPos) retval = false;
        if (p1.XRadius != p2.XRadius) retval = false;
        if (p1.Y != p2.Y) retval = false;
        if (p1.YPos != p2.YPos) retval = false;
        if (p1.YRadius != p2.YRadius) retval = false;
        if (p1.Z != p2.Z) retval = false;

        return retval;
    }
}

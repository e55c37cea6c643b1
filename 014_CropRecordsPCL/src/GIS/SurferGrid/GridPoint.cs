namespace CropRecordsPCL.GIS.SurferGrid;

[Serializable]
public class GridPoint
{
    /// <summary>
    /// Builds a rectangle point covering XRadius by YRadius around (X, Y); GPS coordinates start as
    /// NaN until they are set.
    /// </summary>
    public GridPoint(double x, double y, double z, double value, int xPos, int yPos, double xRadius, double yRadius)
    {
        X = x;
        Y = y;
        Z = z;
        Value = value;
        XPos = xPos;
        YPos = yPos;
        XRadius = xRadius;
        YRadius = yRadius;
            
        TypeOfPoint = PointTypes.Rectangle;
            
        XGPS = Double.NaN;
        YGPS = Double.NaN;
    }

    /// <summary>
    /// Builds a bare point with Z and Value both set to the given value and no array position or
    /// extent.
    /// </summary>
    public GridPoint(double x, double y, double value)
    {
        X = x;
        Y = y;
        Z = value;
        Value = value;
        XPos = 0;
        YPos = 0;
        XRadius = 0;
        YRadius = 0;
        TypeOfPoint = PointTypes.Point;

        XGPS = Double.NaN;
        YGPS = Double.NaN;
    }

    public GridPoint()
    {
        X = 0;
        Y = 0;
        Z = 0;
        Value = 0;
        XPos = 0;
        YPos = 0;
        XRadius = 0;
        YRadius = 0;
        TypeOfPoint = PointTypes.Point;

        XGPS = Double.NaN;
        YGPS = Double.NaN;
    }

    /// <summary>
    /// Copies every property field by field, including the GPS coordinates.
    /// </summary>
    public GridPoint Clone()
    {
        var clone = new GridPoint();

        clone.TypeOfPoint = TypeOfPoint;
        clone.Value = Value;
        clone.X = X;
        clone.XPos = XPos;
        clone.XRadius = XRadius;
        clone.Y = Y;
        clone.YPos = YPos;
        clone.YRadius = YRadius;
        clone.Z = Z;
        clone.XGPS = XGPS;
        clone.YGPS = YGPS;
        clone.Z = Z;
        return clone;
    }

    /// <summary>
    /// Exact equality on every field; GPS coordinates count as equal when both are NaN, which plain
    /// == would reject.
    /// </summary>
    public bool IsIdenticalTo(GridPoint p)
    {
        if (TypeOfPoint != p.TypeOfPoint) return false;
        if (Value != p.Value) return false;
        if (X != p.X) return false;
        if (XPos != p.XPos) return false;
        if (XRadius != p.XRadius) return false;
        if (Y != p.Y) return false;
        if (YPos != p.YPos) return false;
        if (YRadius != p.YRadius) return false;
        if (Z != p.Z) return false;

        if (double.IsNaN(XGPS))
        {
            if (!double.IsNaN(p.XGPS)) return false;
        }
        else
        {
            if (double.IsNaN(p.XGPS)) return false;
            if (XGPS != p.XGPS) return false;
        }

        if (double.IsNaN(YGPS))
        {
            if (!double.IsNaN(p.YGPS)) return false;
        }
        else
        { 
            if (double.IsNaN(p.YGPS)) return false;
            if (YGPS != p.YGPS) return false;
        }

        return true;
    }
    /// <summary>
    /// The X position of the grid point.
    /// </summary>
    public double X { get; set; }

    /// <summary>
    /// The Y position of the grid point.
    /// </summary>
    public double Y { get; set; }

    /// <summary>
    /// The Z position of the grid point.  Another way of saying this would be the elevation
    /// from the origional elevation grid.
    /// </summary>
    public double Z { get; set; }

    /// <summary>
    /// X position of grid point in a GPS system.
    /// </summary>
    public double XGPS { get; set; }

    /// <summary>
    /// Y position of grid point in a GPS system.
    /// </summary>
    public double YGPS { get; set; }

    /// <summary>
    /// The numeric value of this specific grid point.  This will vary with
    /// the content of the grid it's on.
    /// </summary>
    public double Value { get; set; }

    /// <summary>
    /// Is this point a rectangle on the grid, or just a dot located on the grid.
    /// </summary>
    public PointTypes TypeOfPoint { get; set; }

    /// <summary>
    /// What is this gridpoints position in the 2d array that
    /// holds all the grids point values.
    /// </summary>
    public int XPos { get; set; }

    /// <summary>
    /// The second dimentional array position of the grid points values.
    /// </summary>
    public int YPos { get; set; }

    /// <summary>
    /// How wide is this rectangle in the x direction. This value should equal how much
    /// area on the map will be covered by this point.
    /// </summary>
    public double XRadius { get; set; }

    /// <summary>
    /// How wide is this rectangle in the y direction. This value should equal how much
    /// area on the map will be covered by this point.
    /// </summary>
    public double YRadius { get; set; }
}

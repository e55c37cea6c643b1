namespace CropRecordsPCL.GIS.SurferGrid;

/// <summary>
/// Wrapper for an array.  It has the grids size and nullvalues but doesn't have the gridf head or xyz values.
/// Makes a Grid LightWeight by only having one of the array values.  The other downscaled version of Grid is Grid
/// Raster.  Unlike Grid, Grid Raster values can't be of a different size or have a different coordinate system.
/// </summary>
public class GridRaster
{
    /// <summary>
    /// Two null values are held because a float null converted to double may not match the double
    /// null. IsNullValue accepts either.
    /// </summary>
    public readonly float NullValueFloat;
    public readonly double NullValueDouble; 

    #region Constructors
    /// <param name="xCols"></param>
    /// <param name="yRows"></param>
    /// <param name="nullValueFloat">The grids nullvalue. Each specific grid implementation will have its 
    /// own null value </param>
    /// <param name="nullValueDouble">The grids nullvalue. Each specific grid implementation will have its 
    /// own null value.  Double is needed in some algorithms.</param>
    public GridRaster(int xCols, int yRows, float nullValueFloat, double nullValueDouble)
    {
        XCols = xCols;
        YRows = yRows;

        NullValueFloat = nullValueFloat;
        NullValueDouble = nullValueDouble;

        // Indexed [column, row], matching GridPoint XPos and YPos.
        LookupTable = new double[xCols, yRows];
    }

    #endregion
    #region Properties

    /// <summary>
    /// The internal 2D array that holds the square values of the grid.  Very Important.
    /// </summary>
    [Obsolete("Eventually all external references to LookupTable should disappear.  Just made public for ease of refactoring")]
    public double[,] LookupTable { get; }

    public int XCols { get; }

    public int YRows { get; }

    public bool IsNullValue(double value)
    {
        // Compares absolute values, so both the positive and negative forms of a null value count
        // as null.
        return Math.Abs(value) == NullValueDouble || Math.Abs(value) == NullValueFloat;
    }

    public double this[int colX, int rowY]
    {
        get => LookupTable[colX, rowY];
        set => LookupTable[colX, rowY] = value;
    }

    #endregion 
}

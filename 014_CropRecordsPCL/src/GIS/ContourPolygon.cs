using NetTopologySuite.Geometries;

namespace CropRecordsPCL.GIS;

public class ContourPolygon
{
    /// <summary>
    /// This is the value that you would like to place
    /// inside the polygon.  For example, if this polygon
    /// goes around all locations where the temperature is 5,
    /// the value could be 5.  
    /// </summary>
    public double ZoneValue { get; set; }

    /// <summary>
    /// This is a polygon that represents a contour line.
    /// </summary>
    public Geometry Geometry { get; set; }


    /// <summary>
    /// Defaults to an empty string, so reading it before anything assigns it gives "" rather than
    /// null.
    /// </summary>
    public string FileName { get; set; } = "";
}

namespace CropRecordsPCL.GIS;

/// <summary>
/// Indicates the color mapping mode to use when coloring a grid
/// </summary>
public enum GridColorMapMode
{
    /// <summary>
    /// Use the grid data to build a color map based on the 
    /// grid type.
    /// </summary>
    UseGridData,

    /// <summary>
    /// Use the limits provide to build a color map based on the 
    /// grid type.
    /// </summary>
    UseCustomLimits
}

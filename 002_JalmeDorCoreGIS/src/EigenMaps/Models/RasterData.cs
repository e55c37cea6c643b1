using System.Collections.Generic;

namespace JalmeDor.Core.GIS.EigenMaps.Models;

/// <summary>
/// Represents a 2D raster grid and optional metadata.
/// Raster values are stored as [y, x] = row, column.
/// </summary>
public sealed class RasterData
{
    /// <summary>
    /// 2D raster of height and width dimensions.
    /// </summary>
    public required double[,] Raster { get; init; }

    /// <summary>
    /// Optional key/value info: source, crs, transform, history, etc.
    /// Values are stored as object and may be converted by callers.
    /// </summary>
    public Dictionary<string, object?> Metadata { get; } = new();
}

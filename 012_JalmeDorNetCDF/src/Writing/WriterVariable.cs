using JalmeDor.NetCDF.Model;

namespace JalmeDor.NetCDF.Writing;

/// <summary>
/// A resolved variable in the writer builder tree.
/// </summary>
internal sealed class WriterVariable
{
    public required string Name { get; init; }
    public required NetCdfDataType DataType { get; init; }
    /// <summary>
    /// Order matters: the unlimited dimension, if any, is expected first.
    /// </summary>
    public required string[] DimensionNames { get; init; }
    public List<WriterAttribute> Attributes { get; } = [];

    /// <summary>
    /// The raw byte buffer for this variable's data.
    /// </summary>
    public byte[]? DataBuffer { get; set; }

    /// <summary>
    /// For streaming writes, holds one heap buffer per slice along the unlimited
    /// (first) dimension.
    /// </summary>
    public Dictionary<long, byte[]>? SliceBuffers { get; set; }
}

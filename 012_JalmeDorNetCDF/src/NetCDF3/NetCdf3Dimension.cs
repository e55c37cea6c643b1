/*
 * Adapts a parsed dimension to the shared interface, reporting the file's record count as the
 * unlimited dimension's length and the declared length otherwise.
 */
using JalmeDor.NetCDF.Model;

namespace JalmeDor.NetCDF.NetCDF3;

/// <summary>
/// Dimension read from a NetCDF classic file.
/// </summary>
internal sealed class NetCdf3Dimension : INetCdfDimension
{
    private readonly Nc3Dimension _dim;
    private readonly long _resolvedLength;

    public NetCdf3Dimension(Nc3Dimension dim, long numRecords)
    {
        _dim = dim;
        _resolvedLength = dim.IsUnlimited ? numRecords : dim.Length;
    }

    public string Name => _dim.Name;

    public long Length => _resolvedLength;

    public bool IsUnlimited => _dim.IsUnlimited;
}

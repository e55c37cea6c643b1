using JalmeDor.NetCDF.Model;

namespace JalmeDor.NetCDF.NetCDF4;

/// <summary>
/// A NetCDF-4 dimension, either a fixed size or unlimited (NC_UNLIMITED).
/// </summary>
internal sealed class NetCdf4Dimension : INetCdfDimension
{
    /// <summary>
    /// Length holds the current extent even when the dimension is unlimited.
    /// </summary>
    public NetCdf4Dimension(string name, long length, bool isUnlimited, int? dimId)
    {
        Name = name;
        Length = length;
        IsUnlimited = isUnlimited;
        DimId = dimId;
    }

    public string Name { get; }
    public long Length { get; }
    public bool IsUnlimited { get; }
    /// <summary>
    /// Null when the file carries no _Netcdf4Dimid for this dimension; shape matching then sorts it
    /// last.
    /// </summary>
    internal int? DimId { get; }
}

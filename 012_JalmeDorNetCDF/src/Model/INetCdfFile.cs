namespace JalmeDor.NetCDF.Model;

/// <summary>
/// Represents a NetCDF file that can be read and optionally written
/// </summary>
public interface INetCdfFile : INetCdfGroup, IDisposable
{
    /// <summary>
    /// Gets the file path
    /// </summary>
    string FilePath { get; }

    /// <summary>
    /// Gets the NetCDF format version
    /// </summary>
    NetCdfFormat Format { get; }
}

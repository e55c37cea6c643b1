namespace JalmeDor.NetCDF.Model;

/// <summary>
/// Represents a NetCDF dimension
/// </summary>
public interface INetCdfDimension
{
    /// <summary>
    /// Gets the dimension name
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Gets the dimension length
    /// </summary>
    long Length { get; }

    /// <summary>
    /// Gets whether this is an unlimited/record dimension
    /// </summary>
    bool IsUnlimited { get; }
}

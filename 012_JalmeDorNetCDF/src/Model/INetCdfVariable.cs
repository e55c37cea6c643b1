namespace JalmeDor.NetCDF.Model;

/// <summary>
/// Represents a NetCDF variable
/// </summary>
public interface INetCdfVariable
{
    /// <summary>
    /// Gets the variable name
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Gets the data type
    /// </summary>
    NetCdfDataType DataType { get; }

    /// <summary>
    /// Gets the dimensions of this variable
    /// </summary>
    IReadOnlyList<INetCdfDimension> Dimensions { get; }

    /// <summary>
    /// Gets the shape (dimension lengths) of this variable
    /// </summary>
    IReadOnlyList<long> Shape { get; }

    /// <summary>
    /// Gets the number of dimensions (rank)
    /// </summary>
    int Rank { get; }

    /// <summary>
    /// Gets all attributes
    /// </summary>
    IReadOnlyDictionary<string, INetCdfAttribute> Attributes { get; }

    /// <summary>
    /// Reads all data from this variable
    /// </summary>
    /// <typeparam name="T">The data type</typeparam>
    /// <returns>All data as a flat array</returns>
    T[] Read<T>();

    /// <summary>
    /// Reads a slice of data from this variable
    /// </summary>
    /// <typeparam name="T">The data type</typeparam>
    /// <param name="origin">The starting indices for each dimension</param>
    /// <param name="shape">The shape of the slice to read</param>
    /// <returns>The data slice</returns>
    T[] Read<T>(long[] origin, long[] shape);

    /// <summary>
    /// Reads a strided slice of data from this variable
    /// </summary>
    /// <typeparam name="T">The data type</typeparam>
    /// <param name="origin">The starting indices for each dimension</param>
    /// <param name="shape">The shape of the slice to read</param>
    /// <param name="stride">The stride for each dimension</param>
    /// <returns>The data slice</returns>
    T[] Read<T>(long[] origin, long[] shape, long[] stride);
}

namespace JalmeDor.NetCDF.Model;

/// <summary>
/// Represents a NetCDF attribute
/// </summary>
public interface INetCdfAttribute
{
    /// <summary>
    /// Gets the attribute name
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Gets the data type
    /// </summary>
    NetCdfDataType DataType { get; }

    /// <summary>
    /// Gets the attribute length (1 for scalar values, array length for vectors)
    /// </summary>
    int Length { get; }

    /// <summary>
    /// Gets the attribute value as a strongly-typed value
    /// </summary>
    /// <typeparam name="T">The expected type</typeparam>
    /// <returns>The attribute value</returns>
    T GetValue<T>();

    /// <summary>
    /// Gets the attribute value as an object
    /// </summary>
    object GetValue();
}

namespace JalmeDor.NetCDF.Model;

/// <summary>
/// Builder for creating or modifying NetCDF files
/// </summary>
public interface INetCdfFileBuilder : IDisposable
{
    /// <summary>
    /// Adds a dimension
    /// </summary>
    /// <param name="name">The dimension name</param>
    /// <param name="length">The dimension length</param>
    /// <returns>The builder for chaining</returns>
    INetCdfFileBuilder AddDimension(string name, long length);

    /// <summary>
    /// Adds an unlimited (record) dimension
    /// </summary>
    /// <param name="name">The dimension name</param>
    /// <returns>The builder for chaining</returns>
    INetCdfFileBuilder AddUnlimitedDimension(string name);

    /// <summary>
    /// Adds a global attribute
    /// </summary>
    /// <param name="name">The attribute name</param>
    /// <param name="value">The attribute value</param>
    /// <returns>The builder for chaining</returns>
    INetCdfFileBuilder AddGlobalAttribute(string name, object value);

    /// <summary>
    /// Adds a variable
    /// </summary>
    /// <param name="name">The variable name</param>
    /// <param name="dataType">The data type</param>
    /// <param name="dimensionNames">The dimension names (in order)</param>
    /// <returns>The variable builder for chaining</returns>
    INetCdfVariableBuilder AddVariable(string name, NetCdfDataType dataType, params string[] dimensionNames);

    /// <summary>
    /// Saves the file
    /// </summary>
    void Save();
}

namespace JalmeDor.NetCDF.Model;

/// <summary>
/// Builder for configuring and writing variable data
/// </summary>
public interface INetCdfVariableBuilder
{
    /// <summary>
    /// Adds an attribute to the variable
    /// </summary>
    /// <param name="name">The attribute name</param>
    /// <param name="value">The attribute value</param>
    /// <returns>The builder for chaining</returns>
    INetCdfVariableBuilder AddAttribute(string name, object value);

    /// <summary>
    /// Writes data to the variable
    /// </summary>
    /// <typeparam name="T">The data type</typeparam>
    /// <param name="data">The data to write</param>
    /// <returns>The builder for chaining</returns>
    INetCdfVariableBuilder WriteData<T>(T[] data);

    /// <summary>
    /// Writes a slice of data to the variable
    /// </summary>
    /// <typeparam name="T">The data type</typeparam>
    /// <param name="data">The data to write</param>
    /// <param name="origin">The starting indices for each dimension</param>
    /// <param name="shape">The shape of the data being written</param>
    /// <returns>The builder for chaining</returns>
    INetCdfVariableBuilder WriteData<T>(T[] data, long[] origin, long[] shape);
}

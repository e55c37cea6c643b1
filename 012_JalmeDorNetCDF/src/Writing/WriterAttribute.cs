using JalmeDor.NetCDF.Model;

namespace JalmeDor.NetCDF.Writing;

/// <summary>
/// A resolved attribute in the writer builder tree.
/// </summary>
internal sealed class WriterAttribute
{
    public required string Name { get; init; }
    /// <summary>
    /// Holds either a scalar or an array value; the type is not checked here.
    /// </summary>
    public required object Value { get; init; }
}

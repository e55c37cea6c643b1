namespace JalmeDor.NetCDF.Model;

/// <summary>
/// Represents a NetCDF group (like a directory containing variables and attributes)
/// </summary>
public interface INetCdfGroup
{
    /// <summary>
    /// Gets the group name (empty string for root group)
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Gets the full path of the group
    /// </summary>
    string Path { get; }

    /// <summary>
    /// Gets all dimensions defined in this group
    /// </summary>
    IReadOnlyDictionary<string, INetCdfDimension> Dimensions { get; }

    /// <summary>
    /// Gets all variables defined in this group
    /// </summary>
    IReadOnlyDictionary<string, INetCdfVariable> Variables { get; }

    /// <summary>
    /// Gets all global attributes defined in this group
    /// </summary>
    IReadOnlyDictionary<string, INetCdfAttribute> Attributes { get; }

    /// <summary>
    /// Gets all child groups
    /// </summary>
    IReadOnlyDictionary<string, INetCdfGroup> Groups { get; }

    /// <summary>
    /// Gets a child group by name
    /// </summary>
    INetCdfGroup? GetGroup(string name);

    /// <summary>
    /// Gets a variable by name
    /// </summary>
    INetCdfVariable? GetVariable(string name);
}

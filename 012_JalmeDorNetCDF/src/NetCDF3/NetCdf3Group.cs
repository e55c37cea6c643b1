/*
 * Read-only view of a flat NetCDF-3 group that exposes the dictionaries passed to the constructor
 * as they are, with no subgroups.
 */
using JalmeDor.NetCDF.Model;

namespace JalmeDor.NetCDF.NetCDF3;

internal class NetCdf3Group : INetCdfGroup
{
    private readonly IReadOnlyDictionary<string, INetCdfDimension> _dimensions;
    private readonly IReadOnlyDictionary<string, INetCdfVariable> _variables;
    private readonly IReadOnlyDictionary<string, INetCdfAttribute> _attributes;

    public NetCdf3Group(
        string name,
        string path,
        IReadOnlyDictionary<string, INetCdfDimension> dimensions,
        IReadOnlyDictionary<string, INetCdfVariable> variables,
        IReadOnlyDictionary<string, INetCdfAttribute> attributes)
    {
        Name = name;
        Path = path;
        _dimensions = dimensions;
        _variables = variables;
        _attributes = attributes;
    }

    public string Name { get; }

    public string Path { get; }

    public IReadOnlyDictionary<string, INetCdfDimension> Dimensions => _dimensions;

    public IReadOnlyDictionary<string, INetCdfVariable> Variables => _variables;

    public IReadOnlyDictionary<string, INetCdfAttribute> Attributes => _attributes;

    public IReadOnlyDictionary<string, INetCdfGroup> Groups => EmptyGroups;

    /// <summary>
    /// Always null, and Groups is one shared empty dictionary, because a classic file holds a
    /// single group.
    /// </summary>
    public INetCdfGroup? GetGroup(string name)
    {
        return null;
    }

    public INetCdfVariable? GetVariable(string name)
    {
        // Uses the supplied dictionary's key comparison and returns null for a missing name
        // instead of throwing.
        return _variables.TryGetValue(name, out INetCdfVariable? v) ? v : null;
    }

    private static readonly IReadOnlyDictionary<string, INetCdfGroup> EmptyGroups =
        new Dictionary<string, INetCdfGroup>();
}

/*
 * Exposes one HDF5 group, read through PureHDF, as a netCDF group with dimensions, variables,
 * attributes and subgroups. Nothing is read until one of the four dictionaries is first requested;
 * EnsureInitialized then fills all of them in one pass, using the dimension resolver shared by the
 * whole group tree. Child datasets become variables unless the resolver marks them as
 * dimension-only stubs, child groups become further lazily read groups, and attributes named in
 * NetCdf4Constants.InternalAttributes are hidden.
 */
using System;
using JalmeDor.NetCDF.Model;
using PureHDF;

namespace JalmeDor.NetCDF.NetCDF4;

internal sealed class NetCdf4Group : INetCdfGroup
{
    private readonly IH5Group _h5Group;
    /// <summary>
    /// Passed unchanged to every subgroup, so the whole tree resolves dimensions through this one
    /// instance.
    /// </summary>
    private readonly NetCdf4DimensionResolver _dimResolver;
    private readonly string _path;

    private Dictionary<string, INetCdfDimension>? _dimensions;
    private Dictionary<string, INetCdfVariable>? _variables;
    private Dictionary<string, INetCdfAttribute>? _attributes;
    private Dictionary<string, INetCdfGroup>? _groups;

    public NetCdf4Group(IH5Group h5Group, NetCdf4DimensionResolver dimResolver, string path)
    {
        _h5Group = h5Group;
        _dimResolver = dimResolver;
        _path = path;
    }

    public string Name => _h5Group.Name;
    public string Path => _path;

    public IReadOnlyDictionary<string, INetCdfDimension> Dimensions
    {
        get
        {
            EnsureInitialized();
            return _dimensions!;
        }
    }

    public IReadOnlyDictionary<string, INetCdfVariable> Variables
    {
        get
        {
            EnsureInitialized();
            return _variables!;
        }
    }

    public IReadOnlyDictionary<string, INetCdfAttribute> Attributes
    {
        get
        {
            EnsureInitialized();
            return _attributes!;
        }
    }

    public IReadOnlyDictionary<string, INetCdfGroup> Groups
    {
        get
        {
            EnsureInitialized();
            return _groups!;
        }
    }

    /// <summary>
    /// Returns null for an unknown name; the lookup triggers initialization if it has not run yet.
    /// </summary>
    public INetCdfGroup? GetGroup(string name)
    {
        return Groups.TryGetValue(name, out var group) ? group : null;
    }

    public INetCdfVariable? GetVariable(string name)
    {
        return Variables.TryGetValue(name, out var variable) ? variable : null;
    }

    private void EnsureInitialized()
    {
        // _dimensions serves as the single initialized flag. It is assigned last, so an exception
        // earlier in this method leaves it null and the next access initializes again.
        if (_dimensions is not null)
        {
            return;
        }

        // The same resolvedDims is handed to ResolveVariableDimensions below, so each variable's
        // dimensions are resolved against this group's dimension set.
        var resolvedDims = _dimResolver.ResolveDimensions(_h5Group);
        var dimensions = new Dictionary<string, INetCdfDimension>();
        foreach (var kvp in resolvedDims)
        {
            dimensions[kvp.Key] = kvp.Value;
        }

        // Build variables and groups
        _variables = new Dictionary<string, INetCdfVariable>();
        _groups = new Dictionary<string, INetCdfGroup>();

        _attributes = BuildGroupAttributes();

        foreach (var child in _h5Group.Children())
        {
            switch (child)
            {
                case IH5Dataset dataset:
                    // Stubs back a dimension only and are not reported as variables.
                    if (NetCdf4DimensionResolver.IsDimensionOnlyStub(dataset))
                    {
                        continue;
                    }

                    var varDims = _dimResolver.ResolveVariableDimensions(dataset, resolvedDims);
                    var varAttrs = BuildDatasetAttributes(dataset);
                    var variable = new NetCdf4Variable(dataset, dataset.Name, varDims, varAttrs);
                    _variables[dataset.Name] = variable;
                    break;

                case IH5Group subGroup:
                    // The root "/" becomes "/name", while any other path gets "/name" appended, so
                    // "/a" with child b gives "/a/b".
                    var subPath = _path == "/" ? "/" + subGroup.Name : _path + "/" + subGroup.Name;
                    // The child group reads nothing here; it initializes on its own first access.
                    var subNetCdfGroup = new NetCdf4Group(subGroup, _dimResolver, subPath);
                    _groups[subGroup.Name] = subNetCdfGroup;
                    break;
            }
        }

        _dimensions = dimensions;
    }

    private Dictionary<string, INetCdfAttribute> BuildGroupAttributes()
    {
        var result = new Dictionary<string, INetCdfAttribute>();
        // Same filter as BuildDatasetAttributes: names in InternalAttributes are dropped, and a
        // repeated name keeps the attribute read last.
        foreach (var attr in _h5Group.Attributes())
        {
            if (!NetCdf4Constants.InternalAttributes.Contains(attr.Name))
            {
                result[attr.Name] = new NetCdf4Attribute(attr);
            }
        }

        return result;
    }

    private static Dictionary<string, INetCdfAttribute> BuildDatasetAttributes(IH5Dataset dataset)
    {
        var result = new Dictionary<string, INetCdfAttribute>();
        foreach (var attr in dataset.Attributes())
        {
            if (!NetCdf4Constants.InternalAttributes.Contains(attr.Name))
            {
                result[attr.Name] = new NetCdf4Attribute(attr);
            }
        }

        return result;
    }
}

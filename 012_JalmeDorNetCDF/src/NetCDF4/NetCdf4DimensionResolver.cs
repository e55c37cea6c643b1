using PureHDF;
using PureHDF.VOL.Native;

namespace JalmeDor.NetCDF.NetCDF4;

/// <summary>
/// Resolves dimensions from NetCDF-4 dimension scale datasets and determines
/// unlimited status from the Dataspace's MaxDimensions.
/// </summary>
internal sealed class NetCdf4DimensionResolver
{
    private readonly NativeFile _h5Root;

    public NetCdf4DimensionResolver(NativeFile h5Root) => _h5Root = h5Root;

    /// <summary>
    /// Collects all dimension scale datasets from an HDF5 group.
    /// </summary>
    public Dictionary<string, NetCdf4Dimension> ResolveDimensions(IH5Group h5Group)
    {
        var dims = new Dictionary<string, NetCdf4Dimension>();

        foreach (var child in h5Group.Children())
        {
            if (child is not IH5Dataset dataset) continue;
            if (!IsDimensionScale(dataset)) continue;

            var name = dataset.Name;
            var length = GetDimensionLength(dataset);
            var isUnlimited = IsUnlimitedDimension(dataset);
            var dimId = GetDimId(dataset);

            // Keyed by dataset name, so a later child with the same name replaces an earlier one.
            dims[name] = new NetCdf4Dimension(name, length, isUnlimited, dimId);
        }

        return dims;
    }

    /// <summary>
    /// Resolves a variable's dimensions from its HDF5 DIMENSION_LIST attribute.
    /// </summary>
    public List<NetCdf4Dimension> ResolveVariableDimensions(
        IH5Dataset dataset,
        Dictionary<string, NetCdf4Dimension> groupDimensions)
    {
        var result = new List<NetCdf4Dimension>();

        // a scalar variable has no dimension list attribute
        if (!dataset.AttributeExists(NetCdf4Constants.DimensionList))
            return ResolveByShape(dataset, groupDimensions);

        var attr = dataset.Attribute(NetCdf4Constants.DimensionList);

        try
        {
            // One list of object references per dimension; the first entry
            // points to the dimension scale dataset.
            var refs = attr.Read<NativeObjectReference1[][]>();

            foreach (var entry in refs)
            {
                if (entry.Length == 0)
                {
                    // No reference: add a placeholder dimension
                    result.Add(new NetCdf4Dimension("?", 0, false, null));
                }
                else
                {
                    var objectRef = entry[0];
                    var h5Obj = _h5Root.Get(objectRef);

                    // A reference to a non-dataset is skipped, so the result can be shorter than
                    // the variable's rank.
                    if (h5Obj is not IH5Dataset dimScale) continue;

                    var name = dimScale.Name;

                    // Prefer the already-resolved group dimension
                    if (groupDimensions.TryGetValue(name, out var existingDim))
                    {
                        // Reusing the group entry keeps its DimId, which a freshly built dimension
                        // would lack.
                        result.Add(existingDim);
                    }
                    else
                    {
                        var length = GetDimensionLength(dimScale);
                        var isUnlimited = IsUnlimitedDimension(dimScale);
                        result.Add(new NetCdf4Dimension(name, length, isUnlimited, null));
                    }
                }
            }
        }
        catch
        {
            // Fall through to shape-based resolution
            return ResolveByShape(dataset, groupDimensions);
        }

        return result;
    }

    /// <summary>
    /// Fallback resolution: match dimensions to dataset shape.
    /// </summary>
    private static List<NetCdf4Dimension> ResolveByShape(
        IH5Dataset dataset,
        Dictionary<string, NetCdf4Dimension> groupDimensions)
    {
        var result = new List<NetCdf4Dimension>();
        var space = dataset.Space;
        if (space.Type == H5DataspaceType.Scalar || space.Dimensions.Length == 0) return result;

        // Order group dimensions by _Netcdf4Dimid (missing ids last), then by name
        var orderedDims = groupDimensions.Values
            .OrderBy(d => d.DimId ?? int.MaxValue)
            .ThenBy(d => d.Name)
            .ToList();

        // Each group dimension is used at most once, so two axes of equal size take two different
        // dimensions in id order. With dims a(10, id 0) and b(10, id 1), shape [10,10] gives a, b.
        for (int i = 0; i < space.Dimensions.Length; i++)
        {
            var size = space.Dimensions[i];
            NetCdf4Dimension? match = null;

            foreach (var dim in orderedDims)
            {
                if (dim.Length == (long)size)
                {
                    match = dim;
                    break;
                }
            }

            if (match != null)
            {
                result.Add(match);
                orderedDims.Remove(match);
            }
            else
            {
                // No matching group dimension: synthesize one
                result.Add(new NetCdf4Dimension($"dim_{i}", (long)size, false, null));
            }
        }

        return result;
    }

    /// <summary>
    /// Determines if an HDF5 dataset is a dimension scale.
    /// </summary>
    private static bool IsDimensionScale(IH5Dataset dataset)
    {
        if (!dataset.AttributeExists(NetCdf4Constants.ClassAttr))
            return false;

        try
        {
            var classAttr = dataset.Attribute(NetCdf4Constants.ClassAttr);
            var classValue = classAttr.Read<string>();
            return classValue == NetCdf4Constants.ClassDimensionScale;
        }
        catch
        {
            return false;
        }
    }

    private static long GetDimensionLength(IH5Dataset dataset)
    {
        var space = dataset.Space;
        if (space.Type == H5DataspaceType.Scalar) return 1;
        // Only the first axis is used as the dimension length.
        if (space.Dimensions.Length == 0) return 0;
        return (long)space.Dimensions[0];
    }

    private static bool IsUnlimitedDimension(IH5Dataset dataset)
    {
        var space = dataset.Space;
        if (space.MaxDimensions == null || space.MaxDimensions.Length == 0)
            return false;
        // An unlimited maximum extent on the first axis is stored as ulong.MaxValue.
        return space.MaxDimensions[0] == ulong.MaxValue;
    }

    /// <summary>
    /// Checks if a dataset is a "dimension without variable" stub.
    /// </summary>
    public static bool IsDimensionOnlyStub(IH5Dataset dataset)
    {
        if (!dataset.AttributeExists(NetCdf4Constants.NameAttr))
            return false;

        try
        {
            var nameAttr = dataset.Attribute(NetCdf4Constants.NameAttr);
            var nameValue = nameAttr.Read<string>();
            // A prefix match, because the stored NAME text may carry more after the fixed phrase.
            return nameValue.StartsWith(NetCdf4Constants.DimWithoutVarPrefix);
        }
        catch
        {
            return false;
        }
    }

    private static int? GetDimId(IH5Dataset dataset)
    {
        if (!dataset.AttributeExists(NetCdf4Constants.NetCdf4Dimid))
            return null;

        try
        {
            var dimIdAttr = dataset.Attribute(NetCdf4Constants.NetCdf4Dimid);
            return dimIdAttr.Read<int>();
        }
        catch
        {
            return null;
        }
    }
}

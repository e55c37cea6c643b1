/*
 * Adapts a PureHDF attribute to the library's attribute interface. The name passes straight
 * through, the type goes through NetCdf4TypeMapper, and the length is computed from the
 * attribute's dataspace. The untyped read chooses a CLR type from the mapped type. Nothing is
 * cached, so every property and read queries the wrapped attribute again.
 */
using PureHDF;
using PureHDF.Selections;
using JalmeDor.NetCDF.Model;

namespace JalmeDor.NetCDF.NetCDF4;

/// <summary>
/// Wraps PureHDF's IH5Attribute to provide a unified INetCdfAttribute.
/// </summary>
internal sealed class NetCdf4Attribute : INetCdfAttribute
{
    private readonly IH5Attribute _h5Attr;

    public NetCdf4Attribute(IH5Attribute h5Attr) => _h5Attr = h5Attr;

    public string Name => _h5Attr.Name;

    public NetCdfDataType DataType => NetCdf4TypeMapper.Map(_h5Attr.Type);

    /// <summary>
    /// Multiplies the dataspace extents: dimensions [3, 4] give 12, and any zero extent gives 0.
    /// Scalar and rank-0 spaces both count as one value.
    /// </summary>
    public int Length
    {
        get
        {
            var space = _h5Attr.Space;
            if (space.Type == H5DataspaceType.Scalar)
                return 1;
            if (space.Dimensions.Length == 0)
                return 1;

            int count = 1;
            foreach (var d in space.Dimensions)
                count *= (int)d;
            return count;
        }
    }

    /// <summary>
    /// The caller picks T; it is not checked against DataType.
    /// </summary>
    public T? GetValue<T>() => _h5Attr.Read<T>();

    /// <summary>
    /// One value comes back as a scalar, and anything else as an array, including an empty one. A
    /// one-element array attribute is therefore returned unwrapped. Char is always read as a single
    /// string whatever its length. Unmapped types throw NotSupportedException.
    /// </summary>
    public object? GetValue()
    {
        return DataType switch
        {
            NetCdfDataType.Byte => Length == 1
                ? _h5Attr.Read<sbyte>()
                : _h5Attr.Read<sbyte[]>(),
            NetCdfDataType.UByte => Length == 1
                ? _h5Attr.Read<byte>()
                : _h5Attr.Read<byte[]>(),
            NetCdfDataType.Short => Length == 1
                ? _h5Attr.Read<short>()
                : _h5Attr.Read<short[]>(),
            NetCdfDataType.UShort => Length == 1
                ? _h5Attr.Read<ushort>()
                : _h5Attr.Read<ushort[]>(),
            NetCdfDataType.Int => Length == 1
                ? _h5Attr.Read<int>()
                : _h5Attr.Read<int[]>(),
            NetCdfDataType.UInt => Length == 1
                ? _h5Attr.Read<uint>()
                : _h5Attr.Read<uint[]>(),
            NetCdfDataType.Float => Length == 1
                ? _h5Attr.Read<float>()
                : _h5Attr.Read<float[]>(),
            NetCdfDataType.Double => Length == 1
                ? _h5Attr.Read<double>()
                : _h5Attr.Read<double[]>(),
            NetCdfDataType.Int64 => Length == 1
                ? _h5Attr.Read<long>()
                : _h5Attr.Read<long[]>(),
            NetCdfDataType.UInt64 => Length == 1
                ? _h5Attr.Read<ulong>()
                : _h5Attr.Read<ulong[]>(),
            NetCdfDataType.String => Length == 1
                ? _h5Attr.Read<string>()
                : _h5Attr.Read<string[]>(),
            NetCdfDataType.Char => _h5Attr.Read<string>(),
            _ => throw new NotSupportedException($"Cannot read attribute of type {DataType}")
        };
    }
}

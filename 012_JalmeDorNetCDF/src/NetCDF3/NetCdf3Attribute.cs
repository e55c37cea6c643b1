/*
 * Wraps one parsed classic-format attribute record for use through the format-neutral attribute
 * interface. It maps the on-disk type code to the shared data type enum and hands value decoding
 * to the static attribute readers in NetCdf3DataReader.
 */
using JalmeDor.NetCDF.Model;

namespace JalmeDor.NetCDF.NetCDF3;

/// <summary>
/// Attribute read from a NetCDF classic file.
/// </summary>
internal sealed class NetCdf3Attribute : INetCdfAttribute
{
    private readonly Nc3Attribute _attr;

    public NetCdf3Attribute(Nc3Attribute attr)
    {
        _attr = attr;
    }

    public string Name => _attr.Name;

    public NetCdfDataType DataType => MapType(_attr.TypeCode);

    /// <summary>
    /// The element count is narrowed to int. For character attributes it is the byte count, which
    /// can differ from the length of the decoded string once trailing NULs are trimmed.
    /// </summary>
    public int Length => (int)_attr.Nelems;

    public T GetValue<T>()
    {
        return NetCdf3DataReader.ReadAttributeValue<T>(_attr);
    }

    public object GetValue()
    {
        return NetCdf3DataReader.ReadAttributeValue(_attr);
    }

    /// <summary>
    /// Each of the eleven type codes in NetCdf3Constants maps to the enum member of matching name,
    /// and any other code throws.
    /// </summary>
    private static NetCdfDataType MapType(int typeCode)
    {
        return typeCode switch
        {
            NetCdf3Constants.TypeByte => NetCdfDataType.Byte,
            NetCdf3Constants.TypeChar => NetCdfDataType.Char,
            NetCdf3Constants.TypeShort => NetCdfDataType.Short,
            NetCdf3Constants.TypeInt => NetCdfDataType.Int,
            NetCdf3Constants.TypeFloat => NetCdfDataType.Float,
            NetCdf3Constants.TypeDouble => NetCdfDataType.Double,
            NetCdf3Constants.TypeUByte => NetCdfDataType.UByte,
            NetCdf3Constants.TypeUShort => NetCdfDataType.UShort,
            NetCdf3Constants.TypeUInt => NetCdfDataType.UInt,
            NetCdf3Constants.TypeInt64 => NetCdfDataType.Int64,
            NetCdf3Constants.TypeUInt64 => NetCdfDataType.UInt64,
            _ => throw new InvalidOperationException($"Unknown NC type code: {typeCode}")
        };
    }
}

/*
 * Exposes one parsed NetCDF-3 variable through the public INetCdfVariable interface. Metadata
 * comes from the header record and the dimension and attribute views passed in, and every read is
 * forwarded to NetCdf3DataReader together with the underlying header record.
 */
using JalmeDor.NetCDF.Model;

namespace JalmeDor.NetCDF.NetCDF3;

internal sealed class NetCdf3Variable : INetCdfVariable
{
    private readonly Nc3Variable _var;
    private readonly NetCdf3DataReader _reader;
    private readonly IReadOnlyList<INetCdfDimension> _dimensions;
    private readonly IReadOnlyDictionary<string, INetCdfAttribute> _attributes;

    public NetCdf3Variable(Nc3Variable var, NetCdf3DataReader reader,
        IReadOnlyList<INetCdfDimension> dimensions,
        IReadOnlyDictionary<string, INetCdfAttribute> attributes)
    {
        _var = var; _reader = reader;
        _dimensions = dimensions; _attributes = attributes;
    }

    public string Name     => _var.Name;
    public NetCdfDataType DataType => MapType(_var.TypeCode);
    public IReadOnlyList<INetCdfDimension> Dimensions => _dimensions;
    /// <summary>
    /// Builds a new list from the dimension lengths on each access.
    /// </summary>
    public IReadOnlyList<long> Shape => _dimensions.Select(d => d.Length).ToList();
    public int Rank => _dimensions.Count;
    public IReadOnlyDictionary<string, INetCdfAttribute> Attributes => _attributes;

    public T[] Read<T>() => _reader.ReadAll<T>(_var);
    public T[] Read<T>(long[] origin, long[] shape) => _reader.ReadSlice<T>(_var, origin, shape, null);
    public T[] Read<T>(long[] origin, long[] shape, long[] stride) => _reader.ReadSlice<T>(_var, origin, shape, stride);

    /// <summary>
    /// Maps the header's type codes 1 to 11 onto the public enum; any other code throws, and only
    /// when DataType is read, not when the wrapper is built.
    /// </summary>
    private static NetCdfDataType MapType(int typeCode) => typeCode switch
    {
        1 => NetCdfDataType.Byte, 2 => NetCdfDataType.Char, 3 => NetCdfDataType.Short,
        4 => NetCdfDataType.Int,  5 => NetCdfDataType.Float, 6 => NetCdfDataType.Double,
        7 => NetCdfDataType.UByte, 8 => NetCdfDataType.UShort, 9 => NetCdfDataType.UInt,
        10 => NetCdfDataType.Int64, 11 => NetCdfDataType.UInt64,
        _ => throw new InvalidOperationException($"Unknown NC type code: {typeCode}")
    };
}

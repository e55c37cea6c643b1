/*
 * Collects dimensions, variables and global attributes in memory and writes them as one HDF5 file
 * through PureHDF when Save is called. Data given to a variable builder is encoded to big-endian
 * bytes at once and decoded back into a typed array only at Save, with GetTypeSize fixing the
 * element size on both sides. Save first turns every dimension into a dimension-scale dataset,
 * folding in the variable of the same name if there is one. It then writes the remaining variables
 * with DIMENSION_LIST references to those scales, and finally the global attributes. All Add calls
 * must come before the single Save.
 */
using System.Buffers.Binary;
using JalmeDor.NetCDF.Model;
using JalmeDor.NetCDF.Writing;
using PureHDF;

namespace JalmeDor.NetCDF.NetCDF4;

/// <summary>
/// Add calls only record into the three lists; dimension names used by variables are not checked
/// until Save looks them up.
/// </summary>
internal sealed class NetCdf4FileWriter : INetCdfFileBuilder
{
    private readonly string _path;
    /// <summary>
    /// Order of addition is kept: a dimension's index in this list becomes its _Netcdf4Dimid
    /// attribute at Save.
    /// </summary>
    private readonly List<WriterDimension> _dimensions = new();
    private readonly List<WriterVariable> _variables = new();
    private readonly List<WriterAttribute> _globalAttributes = new();
    /// <summary>
    /// Set at the very start of Save, so a second call throws even if the first one failed part
    /// way.
    /// </summary>
    private bool _saved;

    public NetCdf4FileWriter(string path)
    {
        _path = path;
    }

    public INetCdfFileBuilder AddDimension(string name, long length)
    {
        // Zero and negative lengths are refused here; unlimited dimensions go through
        // AddUnlimitedDimension instead.
        if (length <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(length), "Dimension length must be positive.");
        }

        _dimensions.Add(new WriterDimension { Name = name, Length = length });
        return this;
    }

    public INetCdfFileBuilder AddUnlimitedDimension(string name)
    {
        // Length -1 marks the dimension as unlimited; its real length is worked out at Save from
        // the data of the variables that use it.
        _dimensions.Add(new WriterDimension { Name = name, Length = -1 });
        return this;
    }

    public INetCdfFileBuilder AddGlobalAttribute(string name, object value)
    {
        _globalAttributes.Add(new WriterAttribute { Name = name, Value = value });
        return this;
    }

    public INetCdfVariableBuilder AddVariable(string name, NetCdfDataType dataType, params string[] dimensionNames)
    {
        // Dimension names are stored as given; at Save a name with no registered dimension can
        // make the First lookups throw InvalidOperationException.
        var variable = new WriterVariable
        {
            Name = name,
            DataType = dataType,
            DimensionNames = dimensionNames
        };
        _variables.Add(variable);
        // The builder wraps the same WriterVariable object held in _variables, so attributes and
        // data added through it later are seen by Save.
        return new VariableBuilder(variable);
    }

    public void Save()
    {
        if (_saved)
        {
            throw new InvalidOperationException("File has already been saved.");
        }
        _saved = true;

        var h5File = new H5File();
        // Maps each dimension name to its scale dataset, so variables can reference it in
        // DIMENSION_LIST and coordinate variables are not written a second time.
        var createdDimObjects = new Dictionary<string, H5Dataset>();

        // Create dimension scales.
        // Dimensions that have an associated coordinate variable are stored WITH
        // the variable data (one stub avoids duplication).
        // Dimensions WITHOUT a coordinate variable get an empty placeholder stub.
        for (int di = 0; di < _dimensions.Count; di++)
        {
            var dim = _dimensions[di];
            // A variable whose name equals the dimension's is treated as its coordinate variable;
            // if several share that name, only the first is used.
            var matchingVar = _variables.FirstOrDefault(v => v.Name == dim.Name);

            H5Dataset dim_ds;
            if (matchingVar != null)
            {
                var dataArray = ConvertBufferToTypedArray(matchingVar);
                if (dim.IsUnlimited)
                {
                    // Example: a Double coordinate variable holding 40 bytes gives 5 elements, so
                    // the scale gets length 5 and a maximum of ulong.MaxValue; Math.Max keeps the
                    // length at 1 or more when no data was written.
                    long actualLength = GetActualUnlimitedLength(matchingVar, dim);
                    dim_ds = new H5Dataset(dataArray,
                        new uint[] { (uint)Math.Max(1L, actualLength) },
                        null, null,
                        new ulong[] { ulong.MaxValue },
                        new(), null);
                }
                else
                {
                    dim_ds = new H5Dataset(dataArray);
                }
                // The coordinate variable's own attributes are applied after these three, so one
                // named CLASS, NAME or _Netcdf4Dimid replaces the value set here.
                dim_ds.Attributes["CLASS"] = "DIMENSION_SCALE";
                dim_ds.Attributes["NAME"] = dim.Name;
                dim_ds.Attributes["_Netcdf4Dimid"] = di;
                foreach (var attr in matchingVar.Attributes)
                {
                    dim_ds.Attributes[attr.Name] = attr.Value;
                }
            }
            else
            {
                // Without a coordinate variable the scale holds only zero bytes, one per element;
                // for an unlimited dimension the length is the largest extent implied by any
                // variable using it.
                long dimLength = dim.IsUnlimited ? GetUnlimitedDimLength(dim) : dim.Length;
                var emptyData = new byte[(int)dimLength];
                if (dim.IsUnlimited)
                {
                    dim_ds = new H5Dataset(emptyData,
                        new uint[] { (uint)Math.Max(1L, dimLength) },
                        null, null,
                        new ulong[] { ulong.MaxValue },
                        new(), null);
                }
                else
                {
                    dim_ds = new H5Dataset(emptyData);
                }
                dim_ds.Attributes["CLASS"] = "DIMENSION_SCALE";
                // The NAME value is the fixed phrase followed by the dimension name, not the bare
                // name.
                dim_ds.Attributes["NAME"] = "This is a netCDF dimension but not a netCDF variable " + dim.Name;
                dim_ds.Attributes["_Netcdf4Dimid"] = di;
            }
            createdDimObjects[dim.Name] = dim_ds;
            h5File[dim.Name] = dim_ds;
        }

        // Create variables
        foreach (var v in _variables)
        {
            // Coordinate variables were already written as their dimension's scale in the loop
            // above.
            if (createdDimObjects.ContainsKey(v.Name))
            {
                continue;
            }

            var dataArray = ConvertBufferToTypedArray(v);

            H5Dataset ds;
            // If any axis is unlimited, current and maximum lengths are built for every axis:
            // fixed axes use their length for both, unlimited axes a derived length and an
            // unbounded maximum.
            if (v.DimensionNames.Any(dn => _dimensions.First(d => d.Name == dn).IsUnlimited))
            {
                var dims = new uint[v.DimensionNames.Length];
                var maxDims = new ulong[v.DimensionNames.Length];
                for (var i = 0; i < v.DimensionNames.Length; i++)
                {
                    var d = _dimensions.First(dm => dm.Name == v.DimensionNames[i]);
                    if (d.IsUnlimited)
                    {
                        // The length is the largest found across all variables on this dimension,
                        // so a variable with less data still gets that larger extent.
                        long actualLen = GetUnlimitedDimLength(d);
                        dims[i] = (uint)Math.Max(1L, actualLen);
                        maxDims[i] = ulong.MaxValue;
                    }
                    else
                    {
                        dims[i] = (uint)d.Length;
                        maxDims[i] = (ulong)d.Length;
                    }
                }
                ds = new H5Dataset(dataArray, dims, null, null, maxDims, new(), null);
            }
            else if (v.DimensionNames.Length > 1)
            {
                // The decoded array is flat, so for two or more fixed dimensions the lengths are
                // taken from the registered dimensions rather than from the array.
                var dims = new ulong[v.DimensionNames.Length];
                for (var i = 0; i < v.DimensionNames.Length; i++)
                {
                    var d = _dimensions.First(dm => dm.Name == v.DimensionNames[i]);
                    dims[i] = (ulong)d.Length;
                }
                ds = new H5Dataset(dataArray, null, null, null, dims, new(), null);
            }
            else
            {
                // Scalars and one-dimensional variables take their shape from the decoded array's
                // length.
                ds = new H5Dataset(dataArray);
            }

            if (v.DimensionNames.Length > 0)
            {
                // One reference array per axis, in the variable's dimension order, each pointing
                // at that dimension's scale dataset; a name with no created scale gets an empty
                // array.
                var refArrays = new H5ObjectReference[v.DimensionNames.Length][];
                for (var i = 0; i < v.DimensionNames.Length; i++)
                {
                    if (createdDimObjects.TryGetValue(v.DimensionNames[i], out var dimDs))
                    {
                        refArrays[i] = new[] { new H5ObjectReference(dimDs) };
                    }
                    else
                    {
                        refArrays[i] = [];
                    }
                }
                ds.Attributes["DIMENSION_LIST"] = refArrays;
            }

            // Applied after DIMENSION_LIST, so a user attribute with that name replaces it.
            foreach (var attr in v.Attributes)
            {
                ds.Attributes[attr.Name] = attr.Value;
            }
            h5File[v.Name] = ds;
        }

        // Global attributes
        foreach (var attr in _globalAttributes)
        {
            // A repeated global attribute name keeps the value added last.
            h5File.Attributes[attr.Name] = attr.Value;
        }

        // The file at _path is produced only here, after every dataset and attribute has been
        // attached.
        h5File.Write(_path);
    }

    public void Dispose()
    {
        // Nothing to dispose for file-based builder
    }

    /// <summary>
    /// Returns the largest length any variable's data implies: its element count divided by the
    /// product of its other fixed dimension lengths, other unlimited ones counting as 1. Variables
    /// without data are skipped, and 0 comes back when none qualify.
    /// </summary>
    private long GetUnlimitedDimLength(WriterDimension dim)
    {
        long maxLength = 0;
        foreach (var v in _variables)
        {
            var dimIndex = Array.IndexOf(v.DimensionNames, dim.Name);
            if (dimIndex >= 0 && v.DataBuffer != null)
            {
                var typeSize = GetTypeSize(v.DataType);
                var totalElements = v.DataBuffer.Length / typeSize;
                long otherDimsProduct = 1;
                for (var i = 0; i < v.DimensionNames.Length; i++)
                {
                    if (i != dimIndex)
                    {
                        var otherDim = _dimensions.First(d => d.Name == v.DimensionNames[i]);
                        otherDimsProduct *= otherDim.IsUnlimited ? 1L : otherDim.Length;
                    }
                }
                if (otherDimsProduct > 0)
                {
                    // Example: lat fixed at 3 and a Float variable (time, lat) with 24 bytes gives
                    // 24 / 4 = 6 elements and 6 / 3 = 2 for time; integer division drops a partial
                    // row, so 7 elements also give 2.
                    maxLength = Math.Max(maxLength, totalElements / otherDimsProduct);
                }
            }
        }

        return maxLength;
    }

    /// <summary>
    /// Uses only the coordinate variable's own data: a one-dimensional variable returns its element
    /// count directly, otherwise the count is divided by the product of the other dimensions'
    /// registered lengths.
    /// </summary>
    private long GetActualUnlimitedLength(WriterVariable v, WriterDimension dim)
    {
        if (v.DataBuffer == null)
        {
            return 0;
        }

        var typeSize = GetTypeSize(v.DataType);
        var totalElements = v.DataBuffer.Length / typeSize;

        if (v.DimensionNames.Length == 1)
        {
            return totalElements;
        }

        long otherDimsProduct = 1;
        for (var i = 0; i < v.DimensionNames.Length; i++)
        {
            if (v.DimensionNames[i] != dim.Name)
            {
                var otherDim = _dimensions.First(d => d.Name == v.DimensionNames[i]);
                otherDimsProduct *= otherDim.Length;
            }
        }

        return otherDimsProduct > 0 ? totalElements / otherDimsProduct : 0;
    }

    /// <summary>
    /// Decodes the big-endian bytes from WriteValue into an array of the matching CLR type, Byte as
    /// sbyte so 0xFF reads as -1. Char has a size in GetTypeSize but no case here, so a Char
    /// variable with data throws NotSupportedException at Save.
    /// </summary>
    private object ConvertBufferToTypedArray(WriterVariable v)
    {
        if (v.DataBuffer == null || v.DataBuffer.Length == 0)
        {
            return CreateEmptyArray(v.DataType);
        }

        var typeSize = GetTypeSize(v.DataType);
        var count = v.DataBuffer.Length / typeSize;

        return v.DataType switch
        {
            NetCdfDataType.Byte => ReadArray<sbyte>(v.DataBuffer, count, (buf, off) => (sbyte)buf[off]),
            NetCdfDataType.UByte => ReadArray<byte>(v.DataBuffer, count, (buf, off) => buf[off]),
            NetCdfDataType.Short => ReadArray<short>(v.DataBuffer, count, (buf, off) => BinaryPrimitives.ReadInt16BigEndian(buf.AsSpan(off))),
            NetCdfDataType.UShort => ReadArray<ushort>(v.DataBuffer, count, (buf, off) => BinaryPrimitives.ReadUInt16BigEndian(buf.AsSpan(off))),
            NetCdfDataType.Int => ReadArray<int>(v.DataBuffer, count, (buf, off) => BinaryPrimitives.ReadInt32BigEndian(buf.AsSpan(off))),
            NetCdfDataType.UInt => ReadArray<uint>(v.DataBuffer, count, (buf, off) => BinaryPrimitives.ReadUInt32BigEndian(buf.AsSpan(off))),
            NetCdfDataType.Float => ReadArray<float>(v.DataBuffer, count, (buf, off) => BinaryPrimitives.ReadSingleBigEndian(buf.AsSpan(off))),
            NetCdfDataType.Double => ReadArray<double>(v.DataBuffer, count, (buf, off) => BinaryPrimitives.ReadDoubleBigEndian(buf.AsSpan(off))),
            NetCdfDataType.Int64 => ReadArray<long>(v.DataBuffer, count, (buf, off) => BinaryPrimitives.ReadInt64BigEndian(buf.AsSpan(off))),
            NetCdfDataType.UInt64 => ReadArray<ulong>(v.DataBuffer, count, (buf, off) => BinaryPrimitives.ReadUInt64BigEndian(buf.AsSpan(off))),
            _ => throw new NotSupportedException($"Data type {v.DataType} is not supported for NC4 writing.")
        };
    }

    /// <summary>
    /// Reads count elements at a stride of buffer.Length / count, which equals the element size
    /// when the buffer length is an exact multiple of it.
    /// </summary>
    private static T[] ReadArray<T>(byte[] buffer, int count, Func<byte[], int, T> reader)
    {
        var typeSize = buffer.Length / count;
        var result = new T[count];
        for (var i = 0; i < count; i++)
        {
            result[i] = reader(buffer, i * typeSize);
        }
        return result;
    }

    /// <summary>
    /// Types without a case here, such as Char, fall back to an empty byte array.
    /// </summary>
    private static object CreateEmptyArray(NetCdfDataType dataType) => dataType switch
    {
        NetCdfDataType.Byte => Array.Empty<sbyte>(),
        NetCdfDataType.UByte => Array.Empty<byte>(),
        NetCdfDataType.Short => Array.Empty<short>(),
        NetCdfDataType.UShort => Array.Empty<ushort>(),
        NetCdfDataType.Int => Array.Empty<int>(),
        NetCdfDataType.UInt => Array.Empty<uint>(),
        NetCdfDataType.Float => Array.Empty<float>(),
        NetCdfDataType.Double => Array.Empty<double>(),
        NetCdfDataType.Int64 => Array.Empty<long>(),
        NetCdfDataType.UInt64 => Array.Empty<ulong>(),
        _ => Array.Empty<byte>()
    };

    /// <summary>
    /// Element sizes in bytes shared by encoding and decoding; any type not listed throws
    /// NotSupportedException.
    /// </summary>
    private static int GetTypeSize(NetCdfDataType dataType) => dataType switch
    {
        NetCdfDataType.Byte or NetCdfDataType.Char or NetCdfDataType.UByte => 1,
        NetCdfDataType.Short or NetCdfDataType.UShort => 2,
        NetCdfDataType.Int or NetCdfDataType.Float or NetCdfDataType.UInt => 4,
        NetCdfDataType.Double or NetCdfDataType.Int64 or NetCdfDataType.UInt64 => 8,
        _ => throw new NotSupportedException($"Data type {dataType} is not supported.")
    };

    /// <summary>
    /// Writes attributes and data straight into the WriterVariable it wraps; calling WriteData
    /// again replaces the previous buffer.
    /// </summary>
    private sealed class VariableBuilder : INetCdfVariableBuilder
    {
        private readonly WriterVariable _variable;

        public VariableBuilder(WriterVariable variable)
        {
            _variable = variable;
        }

        public INetCdfVariableBuilder AddAttribute(string name, object value)
        {
            _variable.Attributes.Add(new WriterAttribute { Name = name, Value = value });
            return this;
        }

        public INetCdfVariableBuilder WriteData<T>(T[] data)
        {
            _variable.DataBuffer = ConvertToBytes(data, _variable.DataType);
            return this;
        }

        public INetCdfVariableBuilder WriteData<T>(T[] data, long[] origin, long[] shape)
        {
            _variable.DataBuffer = ConvertToBytes(data, _variable.DataType);
            return this;
        }

        private static byte[] ConvertToBytes<T>(T[] data, NetCdfDataType dataType)
        {
            // The buffer size is element count times the declared type's size, whatever T is; each
            // element is converted to the declared type, so Convert throws OverflowException for
            // values out of range, such as 300 for Byte.
            var typeSize = GetTypeSize(dataType);
            var buffer = new byte[data.Length * typeSize];

            for (int i = 0; i < data.Length; i++)
            {
                WriteValue(buffer.AsSpan(i * typeSize, typeSize), data[i]!, dataType);
            }

            return buffer;
        }

        private static void WriteValue(Span<byte> span, object value, NetCdfDataType dataType)
        {
            switch (dataType)
            {
                case NetCdfDataType.Byte:
                case NetCdfDataType.UByte:
                    // An sbyte keeps its bit pattern, so -1 is stored as 0xFF; any other value
                    // goes through Convert.ToByte, which rejects negatives and values above 255.
                    span[0] = value is sbyte signedValue ? unchecked((byte)signedValue) : Convert.ToByte(value);
                    break;
                case NetCdfDataType.Char:
                    span[0] = (byte)Convert.ToChar(value);
                    break;
                case NetCdfDataType.Short:
                    // Big-endian order here matches the readers in ConvertBufferToTypedArray, so
                    // values read back unchanged at Save.
                    BinaryPrimitives.WriteInt16BigEndian(span, Convert.ToInt16(value));
                    break;
                case NetCdfDataType.UShort:
                    BinaryPrimitives.WriteUInt16BigEndian(span, Convert.ToUInt16(value));
                    break;
                case NetCdfDataType.Int:
                    BinaryPrimitives.WriteInt32BigEndian(span, Convert.ToInt32(value));
                    break;
                case NetCdfDataType.UInt:
                    BinaryPrimitives.WriteUInt32BigEndian(span, Convert.ToUInt32(value));
                    break;
                case NetCdfDataType.Float:
                    BinaryPrimitives.WriteSingleBigEndian(span, Convert.ToSingle(value));
                    break;
                case NetCdfDataType.Double:
                    BinaryPrimitives.WriteDoubleBigEndian(span, Convert.ToDouble(value));
                    break;
                case NetCdfDataType.Int64:
                    BinaryPrimitives.WriteInt64BigEndian(span, Convert.ToInt64(value));
                    break;
                case NetCdfDataType.UInt64:
                    BinaryPrimitives.WriteUInt64BigEndian(span, Convert.ToUInt64(value));
                    break;
                default:
                    throw new NotSupportedException($"Data type {dataType} is not supported.");
            }
        }
    }
}

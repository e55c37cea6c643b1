/*
 * Builds a NetCDF classic or 64-bit-offset file in memory and writes it in one pass when Save is
 * called. The Add methods only record dimensions, global attributes and variables in three lists,
 * and VariableBuilder attaches attributes and converts each variable's data into a big-endian byte
 * buffer. Save then writes, in order, the magic bytes and record count, the dimension list, the
 * global attributes, and finally the variable descriptors followed by the data. Descriptor sizes
 * are computed first so that each variable's begin offset is known before the descriptor is
 * written. Non-record data is placed first, and record variables follow it, interleaved record by
 * record.
 */
using System.Buffers.Binary;
using System.Text;
using JalmeDor.NetCDF.Model;
using JalmeDor.NetCDF.Writing;

namespace JalmeDor.NetCDF.NetCDF3;

/// <summary>
/// An instance can be saved once; a second Save throws. Dispose has nothing to release because the
/// stream is opened and closed inside Save.
/// </summary>
internal sealed class NetCdf3FileWriter : INetCdfFileBuilder
{
    private readonly string _path;
    private readonly NetCdfFormat _format;
    /// <summary>
    /// Set before the file is opened, so a Save that fails while writing still counts as done.
    /// </summary>
    private bool _saved;

    /// <summary>
    /// List order matters: a dimension's index here is the id written into variable descriptors,
    /// and every name lookup takes the first match.
    /// </summary>
    private readonly List<WriterDimension> _dimensions = [];
    /// <summary>
    /// Insertion order fixes both the descriptor order and the order of data in the file.
    /// </summary>
    private readonly List<WriterVariable> _variables = [];
    private readonly List<WriterAttribute> _globalAttributes = [];

    public NetCdf3FileWriter(string path, NetCdfFormat format)
    {
        _path = path;
        _format = format;
    }

    public INetCdfFileBuilder AddDimension(string name, long length)
    {
        // Zero and negative lengths are rejected here because -1 is reserved as the unlimited
        // marker.
        if (length <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(length), "Dimension length must be positive.");
        }

        _dimensions.Add(new WriterDimension { Name = name, Length = length });
        return this;
    }

    public INetCdfFileBuilder AddUnlimitedDimension(string name)
    {
        // Stores length -1 instead of a real extent. The header writes 0 for an unlimited
        // dimension, and the record count is derived from data buffers at Save time.
        _dimensions.Add(new WriterDimension { Name = name, Length = -1 });
        return this;
    }

    public INetCdfFileBuilder AddGlobalAttribute(string name, object value)
    {
        _globalAttributes.Add(new WriterAttribute { Name = name, Value = value });
        return this;
    }

    /// <summary>
    /// Dimension names are stored unchecked, and an unknown name only fails at Save when it is
    /// looked up. The returned builder shares this WriterVariable, so attributes and data added
    /// through it end up in _variables.
    /// </summary>
    public INetCdfVariableBuilder AddVariable(string name, NetCdfDataType dataType, params string[] dimensionNames)
    {
        WriterVariable v = new() { Name = name, DataType = dataType, DimensionNames = dimensionNames };
        _variables.Add(v);
        return new VariableBuilder(v);
    }

    public void Save()
    {
        if (_saved)
        {
            throw new InvalidOperationException("File has already been saved.");
        }

        _saved = true;

        using FileStream fs = new(_path, FileMode.Create, FileAccess.Write);

        // Calls must follow this order, since each part is written at the current stream position
        // and the variable layout is computed from the position reached here.
        WriteMagic(fs);
        WriteNumRecords(fs);
        WriteDimensionList(fs);
        WriteAttributeList(fs, _globalAttributes);
        WriteVariableListAndData(fs);
    }

    public void Dispose()
    {
    }

    // NC3 version byte: 1=Classic, 2=64-bit Offset (CDF2)
    private byte VersionByte => _format switch
    {
        NetCdfFormat.Classic => 1,
        NetCdfFormat.Classic64BitOffset => 2,
        _ => 1,
    };

    private bool IsCdf2 => _format == NetCdfFormat.Classic64BitOffset;

    private void WriteMagic(Stream s)
    {
        s.WriteByte((byte)'C');
        s.WriteByte((byte)'D');
        s.WriteByte((byte)'F');
        s.WriteByte(VersionByte);
    }

    private void WriteNumRecords(Stream s)
    {
        long numRecords = ComputeNumRecords();

        // The header stores the record count as a 32-bit value.
        WriteInt32(s, (int)numRecords);
    }

    /// <summary>
    /// Derives the record count from data rather than from a stored length. For each record
    /// variable with a non-empty buffer, records = (buffer bytes / type size) / elements per
    /// record, and the largest value wins. Example: a float over (time, x=3) holding 24 bytes has 6
    /// elements, giving 2 records. The result is 0 when no dimension is unlimited, and integer
    /// division drops a partial trailing record.
    /// </summary>
    private long ComputeNumRecords()
    {
        WriterDimension? unlimited = _dimensions.FirstOrDefault(d => d.IsUnlimited);
        if (unlimited == null)
        {
            return 0;
        }

        long maxRecords = 0;

        foreach (WriterVariable v in _variables)
        {
            if (IsRecordVariable(v))
            {
                long perRecord = ComputeElementsPerRecord(v);
                // Skipping a zero per-record count avoids dividing by zero below.
                if (perRecord == 0)
                {
                    continue;
                }

                int typeSize = GetTypeSize(v.DataType);

                // If DataBuffer is set, compute how many records exist from the buffer size
                if (v.DataBuffer != null && v.DataBuffer.Length > 0)
                {
                    long totalElements = v.DataBuffer.Length / typeSize;
                    long numRecords = totalElements / perRecord;
                    maxRecords = Math.Max(maxRecords, numRecords);
                }
            }
        }

        return maxRecords;
    }

    /// <summary>
    /// Multiplies the lengths of every dimension after the first, which for a record variable is
    /// the record dimension; a 1-D variable yields 1.
    /// </summary>
    private long ComputeElementsPerRecord(WriterVariable v)
    {
        long elementsPerRecord = 1;
        for (int i = 1; i < v.DimensionNames.Length; i++)
        {
            WriterDimension d = _dimensions.First(d => d.Name == v.DimensionNames[i]);
            elementsPerRecord *= d.Length;
        }

        return elementsPerRecord;
    }

    /// <summary>
    /// A variable is a record variable when its first dimension is unlimited, and scalars never
    /// are. First throws when the first name matches no dimension.
    /// </summary>
    private bool IsRecordVariable(WriterVariable v)
    {
        if (v.DimensionNames.Length == 0)
        {
            return false;
        }

        WriterDimension firstDim = _dimensions.First(d => d.Name == v.DimensionNames[0]);
        return firstDim.IsUnlimited;
    }

    private void WriteDimensionList(Stream s)
    {
        if (_dimensions.Count == 0)
        {
            WriteInt32(s, 0);
            WriteInt32(s, 0);
            return;
        }

        WriteInt32(s, NetCdf3Constants.TagDimension);
        WriteInt32(s, _dimensions.Count);

        foreach (WriterDimension d in _dimensions)
        {
            WriteName(s, d.Name);
            // An unlimited dimension is written with length 0, and every other length is cast to
            // int.
            WriteInt32(s, d.IsUnlimited ? 0 : (int)d.Length);
        }
    }

    /// <summary>
    /// Used for both global and per-variable attributes. An empty list is written as the zero tag
    /// and a zero count, which are the 8 fixed bytes ComputeAttributeListSize counts.
    /// </summary>
    private void WriteAttributeList(Stream s, List<WriterAttribute> attrs)
    {
        if (attrs.Count == 0)
        {
            WriteInt32(s, NetCdf3Constants.TagZero);
            WriteInt32(s, 0);
            return;
        }

        WriteInt32(s, NetCdf3Constants.TagAttribute);
        WriteInt32(s, attrs.Count);

        foreach (WriterAttribute a in attrs)
        {
            WriteAttributeEntry(s, a);
        }
    }

    /// <summary>
    /// Each entry is the name, type code, element count, and then the values padded to 4 bytes. The
    /// count is in elements, which for strings equals the UTF-8 byte count.
    /// </summary>
    private void WriteAttributeEntry(Stream s, WriterAttribute attr)
    {
        WriteName(s, attr.Name);

        (int typeCode, byte[] bytes, long nelems) = EncodeAttributeValue(attr.Value);

        WriteInt32(s, typeCode);
        WriteInt32(s, (int)nelems);
        s.Write(bytes);
        WritePadding(s, bytes.Length);
    }

    /// <summary>
    /// Maps a CLR value to an nc_type code, its big-endian bytes and an element count. Scalars
    /// become one-element values, a byte[] is passed through as-is, and types not listed throw
    /// NotSupportedException.
    /// </summary>
    private static (int typeCode, byte[] bytes, long nelems) EncodeAttributeValue(object value)
    {
        switch (value)
        {
            case string str:
                return EncodeString(str);
            case byte b:
                return EncodeScalar(1, 1, buf => buf[0] = b);
            case sbyte sb:
                return EncodeScalar(1, 1, buf => buf[0] = (byte)sb);
            case short sh:
                return EncodeScalar(3, 2, buf => BinaryPrimitives.WriteInt16BigEndian(buf, sh));
            case ushort ush:
                return EncodeScalar(3, 2, buf => BinaryPrimitives.WriteUInt16BigEndian(buf, ush));
            case int i:
                return EncodeScalar(4, 4, buf => BinaryPrimitives.WriteInt32BigEndian(buf, i));
            case uint ui:
                return EncodeScalar(9, 4, buf => BinaryPrimitives.WriteUInt32BigEndian(buf, ui));
            case float f:
                return EncodeScalar(5, 4, buf => BinaryPrimitives.WriteSingleBigEndian(buf, f));
            case double d:
                return EncodeScalar(6, 8, buf => BinaryPrimitives.WriteDoubleBigEndian(buf, d));
            case long l:
                return EncodeScalar(10, 8, buf => BinaryPrimitives.WriteInt64BigEndian(buf, l));
            case ulong ul:
                return EncodeScalar(11, 8, buf => BinaryPrimitives.WriteUInt64BigEndian(buf, ul));
            case int[] iArr:
                return EncodeArray(4, 4, iArr.Length, (target, idx) => BinaryPrimitives.WriteInt32BigEndian(target, iArr[idx]));
            case float[] fArr:
                return EncodeArray(5, 4, fArr.Length, (target, idx) => BinaryPrimitives.WriteSingleBigEndian(target, fArr[idx]));
            case double[] dArr:
                return EncodeArray(6, 8, dArr.Length, (target, idx) => BinaryPrimitives.WriteDoubleBigEndian(target, dArr[idx]));
            case short[] shArr:
                return EncodeArray(3, 2, shArr.Length, (target, idx) => BinaryPrimitives.WriteInt16BigEndian(target, shArr[idx]));
            case long[] lArr:
                return EncodeArray(10, 8, lArr.Length, (target, idx) => BinaryPrimitives.WriteInt64BigEndian(target, lArr[idx]));
            case byte[] bytes:
                return (1, bytes, bytes.Length);
            default:
                throw new NotSupportedException($"Attribute value type '{value.GetType().Name}' is not supported.");
        }
    }

    private static (int typeCode, byte[] bytes, long nelems) EncodeString(string str)
    {
        // The count is UTF-8 bytes, not characters, so "héllo" is 5 characters but 6 elements.
        byte[] bytes = Encoding.UTF8.GetBytes(str);
        return (NetCdf3Constants.TypeChar, bytes, bytes.Length);
    }

    private static (int typeCode, byte[] bytes, long nelems) EncodeScalar(
        int typeCode,
        int size,
        Action<byte[]> writer)
    {
        byte[] buf = new byte[size];
        writer(buf);
        return (typeCode, buf, 1);
    }

    private static (int typeCode, byte[] bytes, long nelems) EncodeArray(
        int typeCode,
        int typeSize,
        int count,
        WriteElement writer)
    {
        // The buffer is count * typeSize bytes, and the writer fills each element's slice; for
        // example, a 3-element double array gives 24 bytes.
        byte[] buf = new byte[count * typeSize];
        for (int i = 0; i < count; i++)
        {
            writer(buf.AsSpan(i * typeSize, typeSize), i);
        }

        return (typeCode, buf, count);
    }

    /// <summary>
    /// Writes everything after the global attributes. Each descriptor holds its variable's begin
    /// offset, so all sizes must be known before any descriptor is written. The phases compute
    /// absolute offsets from the current stream position, write the descriptors, and then seek to
    /// each offset to write data.
    /// </summary>
    private void WriteVariableListAndData(Stream s)
    {
        if (_variables.Count == 0)
        {
            WriteInt32(s, NetCdf3Constants.TagZero);
            WriteInt32(s, 0);
            return;
        }

        // Recomputed from the same buffers WriteNumRecords used, so the header count and the
        // written records agree.
        long numRecords = ComputeNumRecords();

        // Phase 1: Compute the variable descriptor area size
        // This tells us where non-record data begins
        long[] vardescSizes = new long[_variables.Count];
        for (int i = 0; i < _variables.Count; i++)
        {
            vardescSizes[i] = ComputeVarDescriptorSize(_variables[i]);
        }

        // The variable list header area: current position + NC_VARIABLE tag(4) + count(4) + sum of descriptors
        long var_list_size = s.Position + 4 + 4; // position, tag and count
        for (int i = 0; i < _variables.Count; i++)
        {
            var_list_size += vardescSizes[i];
        }

        // dataStart must account for the position after variable descriptors are written
        long nonRecordDataStart = var_list_size;

        // Phase 2: Compute var_begin, vsize, and total data sizes
        long[] vbegins = new long[_variables.Count];
        long[] vsizes = new long[_variables.Count];

        // Non-record variable data
        long nonRecordOffset = nonRecordDataStart;
        // Non-record variables are packed in list order, each start rounded up to 4. Example:
        // starting at 200, a 3-byte char variable begins at 200 and the next variable at 204.
        for (int i = 0; i < _variables.Count; i++)
        {
            WriterVariable v = _variables[i];
            if (!IsRecordVariable(v))
            {
                long totalBytes = ComputeVariableTotalBytes(v);
                vsizes[i] = totalBytes;
                vbegins[i] = nonRecordOffset;
                nonRecordOffset += totalBytes;

                // updated for alignment
                long padding = Pad4(nonRecordOffset) - nonRecordOffset;
                nonRecordOffset += padding;
            }
        }

        long recordDataStart = nonRecordOffset;

        long totalRecordPerRecordBytes = 0;
        // For a record variable, vsize is the 4-padded size of one record's slice, and the sum of
        // these is the stride of a whole record. Example: a float over (time, x=3) takes 12 bytes,
        // plus a short over (time) padded from 2 to 4, gives a 16-byte record.
        for (int i = 0; i < _variables.Count; i++)
        {
            WriterVariable v = _variables[i];
            if (IsRecordVariable(v))
            {
                long perRecordBytes = Pad4(ComputePerRecordBytes(v));
                vsizes[i] = perRecordBytes;
                totalRecordPerRecordBytes += perRecordBytes;
            }
        }

        // Record variables get begins in list order within the first record, starting right after
        // the non-record data.
        long recordOffset = recordDataStart;
        for (int i = 0; i < _variables.Count; i++)
        {
            WriterVariable v = _variables[i];
            if (IsRecordVariable(v))
            {
                vbegins[i] = recordOffset;
                recordOffset += vsizes[i];
            }
        }

        // Phase 3: Write variable descriptors
        WriteInt32(s, NetCdf3Constants.TagVariable);
        // Descriptors go out in the same order their sizes were summed, so the stream ends at
        // nonRecordDataStart once this loop finishes.
        WriteInt32(s, _variables.Count);

        for (int i = 0; i < _variables.Count; i++)
        {
            WriteVariableDescriptor(s, _variables[i], vsizes[i], vbegins[i]);
        }

        // Phase 4: Write non-record variable data
        for (int i = 0; i < _variables.Count; i++)
        {
            WriterVariable v = _variables[i];
            if (!IsRecordVariable(v))
            {
                // Seeking to the precomputed begin places each variable independently of how many
                // bytes the previous one actually wrote.
                s.Position = vbegins[i];
                WriteVariableData(s, v);
                // Padding is measured from this variable's begin so its end is 4-aligned.
                WritePadding(s, (int)(s.Position - vbegins[i]));
            }
        }

        // Phase 5: Write record variable data (interleaved)
        if (numRecords > 0 && totalRecordPerRecordBytes > 0)
        {
            for (long rec = 0; rec < numRecords; rec++)
            {
                for (int i = 0; i < _variables.Count; i++)
                {
                    WriterVariable v = _variables[i];
                    if (IsRecordVariable(v))
                    {
                        // Record rec of a variable sits at its begin plus rec whole-record
                        // strides; with begin 300 and a 16-byte stride, record 2 starts at 332.
                        long recordPosition = vbegins[i] + rec * totalRecordPerRecordBytes;
                        s.Position = recordPosition;
                        WriteRecordSlice(s, v, rec);
                        long written = s.Position - recordPosition;
                        WritePadding(s, (int)written);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Must match WriteVariableDescriptor byte for byte, or every begin offset in the header
    /// shifts. Example: name "temp" takes 4+4, ndims 4, two dims 8, an empty attribute list 8, and
    /// type, vsize and begin 12 in the classic format, for 40 bytes in all.
    /// </summary>
    private long ComputeVarDescriptorSize(WriterVariable v)
    {
        // Name: 4 bytes length + padded name
        long size = 4 + Pad4(Encoding.UTF8.GetByteCount(v.Name));

        // ndims: 4 bytes
        size += 4;

        // dimids: ndims * 4 bytes
        size += v.DimensionNames.Length * 4;

        // Attributes
        size += ComputeAttributeListSize(v.Attributes);

        // nc_type: 4 bytes, vsize: 4 bytes, begin: 4 or 8 bytes
        size += 4 + 4 + (IsCdf2 ? 8L : 4L);

        return size;
    }

    /// <summary>
    /// Mirrors WriteAttributeList, encoding each value just to measure its padded length.
    /// </summary>
    private long ComputeAttributeListSize(List<WriterAttribute> attrs)
    {
        long size = 8; // empty attr list is 8 bytes (tag + nelems)
        foreach (WriterAttribute a in attrs)
        {
            size += 4 + Pad4(Encoding.UTF8.GetByteCount(a.Name)); // name length + name
            (_, byte[] bytes, _) = EncodeAttributeValue(a.Value);
            size += 8 + Pad4(bytes.Length); // nc_type + nelems + values
        }

        return size;
    }

    private void WriteVariableDescriptor(Stream s, WriterVariable v, long vsize, long offset)
    {
        WriteName(s, v.Name);
        WriteInt32(s, v.DimensionNames.Length);

        foreach (string dimName in v.DimensionNames)
        {
            int idx = _dimensions.FindIndex(d => d.Name == dimName);
            if (idx < 0)
            {
                throw new InvalidOperationException($"Dimension '{dimName}' not found.");
            }

            WriteInt32(s, idx);
        }

        WriteAttributeList(s, v.Attributes);

        WriteInt32(s, GetNc3TypeCode(v.DataType));
        WriteInt32(s, (int)vsize);

        // Only the 64-bit offset format widens begin to 8 bytes, matching the 4 or 8 bytes
        // reserved in ComputeVarDescriptorSize.
        if (IsCdf2)
        {
            WriteInt64(s, offset);
        }
        else
        {
            WriteInt32(s, (int)offset);
        }
    }

    /// <summary>
    /// Multiplies all dimension lengths and the type size, counting an unlimited dimension as the
    /// record count.
    /// </summary>
    private long ComputeVariableTotalBytes(WriterVariable v)
    {
        long elementCount = 1;
        foreach (string dimName in v.DimensionNames)
        {
            WriterDimension d = _dimensions.First(d => d.Name == dimName);
            elementCount *= d.IsUnlimited ? ComputeNumRecords() : d.Length;
        }

        return elementCount * GetTypeSize(v.DataType);
    }

    /// <summary>
    /// Same product as ComputeElementsPerRecord times the type size, left unpadded; callers pad
    /// where alignment matters.
    /// </summary>
    private long ComputePerRecordBytes(WriterVariable v)
    {
        long elementsPerRecord = 1;
        for (int i = 1; i < v.DimensionNames.Length; i++)
        {
            WriterDimension d = _dimensions.First(d => d.Name == v.DimensionNames[i]);
            elementsPerRecord *= d.Length;
        }

        return elementsPerRecord * GetTypeSize(v.DataType);
    }

    private static void WriteVariableData(Stream s, WriterVariable v)
    {
        // A variable without data writes nothing, leaving its reserved space unwritten.
        if (v.DataBuffer != null)
        {
            s.Write(v.DataBuffer);
        }
    }

    private void WriteRecordSlice(Stream s, WriterVariable v, long recordIndex)
    {
        if (v.DataBuffer == null)
        {
            return;
        }

        // Record recordIndex starts at recordIndex * perRecordBytes in the buffer. A slice running
        // past the buffer end is skipped, so a variable with fewer records than the count leaves
        // its later records unwritten.
        long perRecordBytes = ComputePerRecordBytes(v);
        long offset = recordIndex * perRecordBytes;
        if (offset + perRecordBytes <= v.DataBuffer.Length)
        {
            s.Write(v.DataBuffer, (int)offset, (int)perRecordBytes);
        }
    }

    // --- Encoding helpers ---

    private static void WriteName(Stream s, string name)
    {
        // Written as the UTF-8 byte length, the bytes, and then zero padding to a multiple of 4.
        byte[] nameBytes = Encoding.UTF8.GetBytes(name);
        WriteInt32(s, nameBytes.Length);
        s.Write(nameBytes);
        WritePadding(s, nameBytes.Length);
    }

    private static void WriteInt32(Stream s, int value)
    {
        Span<byte> buf = stackalloc byte[sizeof(int)];
        BinaryPrimitives.WriteInt32BigEndian(buf, value);
        s.Write(buf);
    }

    private static void WriteInt64(Stream s, long value)
    {
        Span<byte> buf = stackalloc byte[8];
        BinaryPrimitives.WriteInt64BigEndian(buf, value);
        s.Write(buf);
    }

    private static void WritePadding(Stream s, int bytesWritten)
    {
        // The outer % 4 turns an aligned length into 0: 5 bytes need 3, and 8 need 0.
        int pad = (4 - (bytesWritten % 4)) % 4;
        if (pad > 0)
        {
            s.Write(new byte[pad]);
        }
    }

    private static long Pad4(long n)
    {
        // Adds 3, then clears the low two bits: 5 becomes 8, and 8 stays 8.
        return (n + 3) & ~3L;
    }

    private static int GetTypeSize(NetCdfDataType dataType)
    {
        // Element sizes in bytes, used both by ConvertToBytes and by the layout math.
        return dataType switch
        {
            NetCdfDataType.Byte or NetCdfDataType.Char or NetCdfDataType.UByte => 1,
            NetCdfDataType.Short or NetCdfDataType.UShort => 2,
            NetCdfDataType.Int or NetCdfDataType.Float or NetCdfDataType.UInt => 4,
            NetCdfDataType.Double or NetCdfDataType.Int64 or NetCdfDataType.UInt64 => 8,
            _ => throw new NotSupportedException($"Data type {dataType} is not supported."),
        };
    }

    private static int GetNc3TypeCode(NetCdfDataType dataType)
    {
        return dataType switch
        {
            NetCdfDataType.Byte => NetCdf3Constants.TypeByte,
            NetCdfDataType.Char => NetCdf3Constants.TypeChar,
            NetCdfDataType.Short => NetCdf3Constants.TypeShort,
            NetCdfDataType.Int => NetCdf3Constants.TypeInt,
            NetCdfDataType.Float => NetCdf3Constants.TypeFloat,
            NetCdfDataType.Double => NetCdf3Constants.TypeDouble,
            NetCdfDataType.UByte => NetCdf3Constants.TypeUByte,
            NetCdfDataType.UShort => NetCdf3Constants.TypeUShort,
            NetCdfDataType.UInt => NetCdf3Constants.TypeUInt,
            NetCdfDataType.Int64 => NetCdf3Constants.TypeInt64,
            NetCdfDataType.UInt64 => NetCdf3Constants.TypeUInt64,
            _ => throw new NotSupportedException($"Data type {dataType} is not supported for NC3.")
        };
    }

    /// <summary>
    /// Writes directly into the WriterVariable held in the parent's list, so changes made after
    /// AddVariable still appear at Save. Calling WriteData again replaces the buffer.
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
            // For simple full-variable writes, copy data directly
            _variable.DataBuffer = ConvertToBytes(data, _variable.DataType);
            return this;
        }

        private static byte[] ConvertToBytes<T>(T[] data, NetCdfDataType dataType)
        {
            // Bytes follow the variable's declared type, not T, so an int[] written to a Double
            // variable becomes 8-byte doubles.
            int typeSize = GetTypeSize(dataType);
            byte[] buffer = new byte[data.Length * typeSize];

            for (int i = 0; i < data.Length; i++)
            {
                WriteValue(buffer.AsSpan(i * typeSize, typeSize), data[i], dataType);
            }

            return buffer;
        }

        /// <summary>
        /// Each case converts through Convert to the target width, so out-of-range values throw
        /// OverflowException.
        /// </summary>
        private static void WriteValue(Span<byte> span, object? value, NetCdfDataType dataType)
        {
            switch (dataType)
            {
                case NetCdfDataType.Byte:
                    // A byte passes through unchanged, while anything else goes through sbyte: -1
                    // is stored as 0xFF, and an int 200 throws.
                    span[0] = value is byte b ? b : (byte)Convert.ToSByte(value);
                    break;
                case NetCdfDataType.UByte:
                    span[0] = Convert.ToByte(value);
                    break;
                case NetCdfDataType.Char:
                    // Only the low 8 bits of the char are kept.
                    span[0] = (byte)Convert.ToChar(value!);
                    break;
                case NetCdfDataType.Short:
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

    /// <summary>
    /// Fills the span for element index; each array case in EncodeAttributeValue supplies only its
    /// big-endian write.
    /// </summary>
    private delegate void WriteElement(Span<byte> target, int index);
}

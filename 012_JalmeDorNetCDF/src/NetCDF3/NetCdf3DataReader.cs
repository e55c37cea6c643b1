/*
 * Decodes classic-format variable data and attribute values from big-endian bytes into .NET
 * arrays. A whole-variable read first checks that the data fits in the stream. It then does one
 * bulk read for a fixed-size variable, or one read per record for a record variable, whose records
 * lie RecordSize bytes apart. A slice read validates origin, shape and stride against the
 * variable's dimensions, then seeks and reads one element at a time. Every variable value passes
 * through ConvertSingleValue and, when needed, Convert.ChangeType, so a variable can be read as
 * any type its values convert to.
 */
using System.Buffers.Binary;
using System.Text;

namespace JalmeDor.NetCDF.NetCDF3;

/// <summary>
/// Reads variable data from a NetCDF classic file.
/// </summary>
internal sealed class NetCdf3DataReader
{
    /// <summary>
    /// Every read moves the position of this shared stream, so one reader cannot serve two reads at
    /// the same time.
    /// </summary>
    private readonly Stream _stream;
    private readonly NetCdf3Header _header;

    public NetCdf3DataReader(Stream stream, NetCdf3Header header)
    {
        _stream = stream;
        _header = header;
    }

    /// <summary>
    /// Read all data for a variable into a flat array.
    /// </summary>
    public T[] ReadAll<T>(Nc3Variable variable)
    {
        // The size check runs before allocation, so a corrupt header raises InvalidDataException
        // instead of producing a huge array or a short read.
        long totalElements = GetTotalElements(variable);
        EnsureDataWithinStream(variable, totalElements);
        var result = new T[totalElements];

        if (!variable.IsRecordVariable(_header.Dimensions))
        {
            ReadContiguous(variable, result, totalElements);
        }
        else
        {
            ReadRecordVariable(variable, result, totalElements);
        }

        return result;
    }

    /// <summary>
    /// Read a hyperslab slice from a variable.
    /// </summary>
    public T[] ReadSlice<T>(Nc3Variable variable, long[] origin, long[] shape, long[] stride)
    {
        long[] varDims = GetVariableDimensions(variable);
        EnsureDataWithinStream(variable, GetTotalElements(variable));
        // A null stride means every element along each dimension, through a stride of ones.
        long[] actualStride = stride ?? CreateDefaultStride(shape.Length);
        ValidateSlice(origin, shape, actualStride, varDims);

        // The result length is the product of shape, so a zero anywhere gives an empty array and
        // no stream reads.
        long totalSliceElements = 1;
        for (int i = 0; i < shape.Length; i++)
        {
            totalSliceElements *= shape[i];
        }

        var result = new T[totalSliceElements];

        ReadSliceImpl(variable, result, origin, shape, actualStride, varDims);
        return result;
    }

    private static void ValidateSlice(long[] origin, long[] shape, long[] stride, long[] dims)
    {
        if (origin.Length != dims.Length || shape.Length != dims.Length || stride.Length != dims.Length)
        {
            throw new ArgumentException($"Slice rank does not match variable rank {dims.Length}.");
        }

        for (int i = 0; i < dims.Length; i++)
        {
            if (origin[i] < 0 || shape[i] < 0 || stride[i] < 1)
            {
                throw new ArgumentOutOfRangeException(nameof(origin), $"Invalid slice along dimension {i}.");
            }

            // The bound is rearranged to (shape-1) <= (dims-1-origin)/stride, so no product of
            // shape and stride is ever formed. For example, with dims 10, origin 2 and stride 3,
            // (10-1-2)/3 = 2: shape 3 (indices 2, 5, 8) passes and shape 4 throws. A zero shape
            // skips the check.
            if (shape[i] > 0 && (origin[i] >= dims[i] || (shape[i] - 1) > (dims[i] - 1 - origin[i]) / stride[i]))
            {
                throw new ArgumentOutOfRangeException(nameof(shape), $"Slice exceeds bounds of dimension {i} (length {dims[i]}).");
            }
        }
    }

    private void EnsureDataWithinStream(Nc3Variable variable, long totalElements)
    {
        if (totalElements == 0)
        {
            return;
        }

        // Rejects counts no .NET array can hold, and negative offsets or record size, before any
        // offset arithmetic.
        if (totalElements > Array.MaxLength || variable.BeginOffset < 0 || _header.RecordSize < 0)
        {
            throw new InvalidDataException($"Variable '{variable.Name}' has an invalid size or offset.");
        }

        int typeSize = NetCdf3Constants.TypeSize(variable.TypeCode);
        long end;
        try
        {
            checked
            {
                // For a record variable totalElements is numRecords times the per-record count,
                // and numRecords is nonzero here because it is a factor of a nonzero product. The
                // data ends with the last record's slot. For example, 3 records of 4 floats with
                // BeginOffset 100 and RecordSize 40 give 12/3*4 = 16 bytes per record, so end =
                // 100 + 2*40 + 16 = 196.
                if (variable.IsRecordVariable(_header.Dimensions))
                {
                    long numRecords = _header.NumRecords;
                    long perRecBytes = totalElements / numRecords * typeSize;
                    end = variable.BeginOffset + (numRecords - 1) * _header.RecordSize + perRecBytes;
                }
                else
                {
                    end = variable.BeginOffset + totalElements * typeSize;
                }
            }
        }
        catch (OverflowException)
        {
            throw new InvalidDataException($"Variable '{variable.Name}' has a size that overflows.");
        }

        if (end > _stream.Length)
        {
            throw new InvalidDataException($"Variable '{variable.Name}' extends beyond the end of the file.");
        }
    }

    private void ReadSliceImpl<T>(Nc3Variable variable, T[] result, long[] origin, long[] shape,
        long[] stride, long[] dims)
    {
        int typeSize = NetCdf3Constants.TypeSize(variable.TypeCode);
        bool isRecord = variable.IsRecordVariable(_header.Dimensions);

        int resultIdx = 0;

        if (isRecord)
        {
            // Record variable: dim 0 is the unlimited dimension
            long recStart = origin[0];
            long recCount = shape[0];
            long recStride = stride[0];
            int innerRank = variable.DimensionIds.Length - 1;

            if (innerRank == 0)
            {
                // One value per record
                for (long rec = 0; rec < recCount; rec++)
                {
                    long actualRec = recStart + rec * recStride;
                    // Each record starts RecordSize bytes after the previous one because the
                    // records of all record variables are interleaved; BeginOffset is this
                    // variable's position within record 0.
                    long recOffset = variable.BeginOffset + actualRec * _header.RecordSize;
                    _stream.Position = recOffset;

                    byte[] raw = new byte[typeSize];
                    _stream.ReadExactly(raw);
                    result[resultIdx++] = ConvertValue<T>(raw, variable.TypeCode, 0);
                }
            }
            else
            {
                // Recurse on inner dimensions for each record
                long[] innerOrigin = origin[1..];
                long[] innerShape = shape[1..];
                long[] innerStride = stride[1..];
                long[] innerDims = dims[1..];

                for (long rec = 0; rec < recCount; rec++)
                {
                    // Selected records are visited as origin[0], origin[0]+stride[0], and so on.
                    // The inner indices are relative to one record, and each call continues
                    // filling result at the index the previous call returned.
                    long actualRec = recStart + rec * recStride;
                    long recOffset = variable.BeginOffset + actualRec * _header.RecordSize;

                    // Read the record into the result array at the right offset
                    resultIdx = ReadContiguousSlice(result, resultIdx, variable.TypeCode, typeSize,
                        recOffset, innerOrigin, innerShape, innerStride, innerDims);
                }
            }
        }
        else
        {
            // Non-record variable: dim 0 is a regular dimension
            ReadContiguousSlice(result, 0, variable.TypeCode, typeSize,
                variable.BeginOffset, origin, shape, stride, dims);
        }
    }

    /// <summary>
    /// Walks the selection in row-major order with an odometer of indices, the last dimension
    /// moving fastest. It seeks and reads one element per position and returns the next free result
    /// index, so callers can append several slices to one array.
    /// </summary>
    private int ReadContiguousSlice<T>(T[] result, int resultIdx, int typeCode, int typeSize,
        long baseOffset, long[] origin, long[] shape, long[] stride, long[] dims)
    {
        // Iterate through the slice using nested loops (N-dimensional)
        int rank = shape.Length;
        var indices = new long[rank];
        long totalSlice = 1;
        for (int i = 0; i < rank; i++) totalSlice *= shape[i];

        for (long s = 0; s < totalSlice; s++)
        {
            // Compute source index
            long srcIdx = 0;
            long mult = 1;
            // The source index is row-major over the full dims. For example, dims [4,5], origin
            // [1,2], stride [1,2] and shape [2,2] visit flat indices 7, 9, 12 and 14, each
            // multiplied by typeSize to give a byte offset.
            for (int d = rank - 1; d >= 0; d--)
            {
                long srcDim = origin[d] + indices[d] * stride[d];
                srcIdx += srcDim * mult;
                mult *= dims[d];
            }

            long offset = baseOffset + srcIdx * typeSize;
            _stream.Position = offset;

            byte[] raw = new byte[typeSize];
            _stream.ReadExactly(raw);
            result[resultIdx++] = ConvertValue<T>(raw, typeCode, 0);

            // Increment multi-dimensional index
            for (int d = rank - 1; d >= 0; d--)
            {
                indices[d]++;
                if (indices[d] < shape[d])
                    break;
                indices[d] = 0;
            }
        }

        return resultIdx;
    }

    private void ReadContiguous<T>(Nc3Variable variable, T[] result, long totalElements)
    {
        int typeSize = NetCdf3Constants.TypeSize(variable.TypeCode);
        // One bulk read covers the whole variable, which lies contiguously on disk when it has no
        // record dimension.
        var raw = new byte[totalElements * typeSize];
        _stream.Position = variable.BeginOffset;
        _stream.ReadExactly(raw);
        ConvertArray(raw, result, variable.TypeCode, totalElements);
    }

    private void ReadRecordVariable<T>(Nc3Variable variable, T[] result, long totalElements)
    {
        int typeSize = NetCdf3Constants.TypeSize(variable.TypeCode);

        // Compute elements per record (product of non-record dimensions)
        long perRecElements = 1;
        // Starting at d = 1 skips the record dimension, so this is the element count of one
        // record's slice. For a variable whose only dimension is the record dimension it stays 1.
        for (int d = 1; d < variable.DimensionIds.Length; d++)
        {
            perRecElements *= _header.Dimensions[variable.DimensionIds[d]].Length;
        }

        long perRecBytes = perRecElements * typeSize;
        long numRecords = _header.NumRecords;

        // One buffer of perRecBytes is reused for every record. The bytes between this slice and
        // the next record belong to other record variables and are skipped by seeking.
        var buffer = new byte[perRecBytes];
        long resultIdx = 0;

        for (long rec = 0; rec < numRecords; rec++)
        {
            long recOffset = variable.BeginOffset + rec * _header.RecordSize;
            _stream.Position = recOffset;
            _stream.ReadExactly(buffer);

            for (long e = 0; e < perRecElements; e++)
            {
                result[resultIdx++] = ConvertValue<T>(buffer, variable.TypeCode, (int)(e * typeSize));
            }
        }
    }

    private long GetTotalElements(Nc3Variable variable)
    {
        long total = 1;
        long[] dims = GetVariableDimensions(variable);

        try
        {
            for (int i = 0; i < dims.Length; i++)
            {
                // The checked multiply turns an overflowing product of dimension lengths into
                // InvalidDataException. A variable with no dimensions yields 1, a single scalar.
                total = checked(total * dims[i]);
            }
        }
        catch (OverflowException)
        {
            throw new InvalidDataException($"Variable '{variable.Name}' has a size that overflows.");
        }

        return total;
    }

    private long[] GetVariableDimensions(Nc3Variable variable)
    {
        var dims = new long[variable.DimensionIds.Length];
        bool isRecord = variable.IsRecordVariable(_header.Dimensions);

        for (int i = 0; i < variable.DimensionIds.Length; i++)
        {
            // The unlimited dimension's declared length is ignored; its current size is the
            // header's record count.
            if (i == 0 && isRecord)
            {
                dims[i] = _header.NumRecords;
            }
            else
            {
                dims[i] = _header.Dimensions[variable.DimensionIds[i]].Length;
            }

            if (dims[i] < 0)
            {
                throw new InvalidDataException($"Variable '{variable.Name}' has a negative dimension length.");
            }
        }

        return dims;
    }

    private static long[] CreateDefaultStride(int rank)
    {
        var stride = new long[rank];
        Array.Fill(stride, 1L);
        return stride;
    }

    /// <summary>
    /// Character attributes decode as UTF-8 over Nelems bytes with trailing NUL padding removed. A
    /// single numeric value is returned as a boxed scalar, and anything else, including zero
    /// elements, as a typed array such as short[].
    /// </summary>
    public static object ReadAttributeValue(Nc3Attribute attr)
    {
        int typeSize = NetCdf3Constants.TypeSize(attr.TypeCode);

        if (attr.TypeCode == NetCdf3Constants.TypeChar)
        {
            return Encoding.UTF8.GetString(attr.RawData, 0, (int)attr.Nelems).TrimEnd('\0');
        }

        if (attr.Nelems == 1)
        {
            return ConvertSingleValue(attr.RawData, attr.TypeCode, 0);
        }

        return ConvertAttributeArray(attr.RawData, attr.TypeCode, attr.Nelems);
    }

    /// <summary>
    /// Convert.ChangeType converts scalars between numeric types and strings. An array result only
    /// passes when T is exactly its array type; otherwise it throws InvalidCastException.
    /// </summary>
    public static T ReadAttributeValue<T>(Nc3Attribute attr)
    {
        return (T)Convert.ChangeType(ReadAttributeValue(attr), typeof(T));
    }

    /// <summary>
    /// The classic byte type is signed, hence the cast to sbyte; all multi-byte values are read
    /// big-endian starting at offset.
    /// </summary>
    private static object ConvertSingleValue(byte[] data, int typeCode, int offset)
    {
        return typeCode switch
        {
            NetCdf3Constants.TypeByte => (object)(sbyte)data[offset],
            NetCdf3Constants.TypeUByte => (object)data[offset],
            NetCdf3Constants.TypeShort => (object)BinaryPrimitives.ReadInt16BigEndian(data.AsSpan(offset)),
            NetCdf3Constants.TypeUShort => (object)BinaryPrimitives.ReadUInt16BigEndian(data.AsSpan(offset)),
            NetCdf3Constants.TypeInt => (object)BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(offset)),
            NetCdf3Constants.TypeUInt => (object)BinaryPrimitives.ReadUInt32BigEndian(data.AsSpan(offset)),
            NetCdf3Constants.TypeFloat => (object)BinaryPrimitives.ReadSingleBigEndian(data.AsSpan(offset)),
            NetCdf3Constants.TypeDouble => (object)BinaryPrimitives.ReadDoubleBigEndian(data.AsSpan(offset)),
            NetCdf3Constants.TypeInt64 => (object)BinaryPrimitives.ReadInt64BigEndian(data.AsSpan(offset)),
            NetCdf3Constants.TypeUInt64 => (object)BinaryPrimitives.ReadUInt64BigEndian(data.AsSpan(offset)),
            _ => throw new InvalidOperationException($"Unknown NC type code: {typeCode}")
        };
    }

    private static object ConvertAttributeArray(byte[] data, int typeCode, long nelems)
    {
        int typeSize = NetCdf3Constants.TypeSize(typeCode);
        return typeCode switch
        {
            NetCdf3Constants.TypeByte => ExtractArray<sbyte>(data, nelems, typeSize, (d, o) => (sbyte)d[o]),
            NetCdf3Constants.TypeUByte => ExtractArray<byte>(data, nelems, typeSize, (d, o) => d[o]),
            NetCdf3Constants.TypeShort => ExtractArray<short>(data, nelems, typeSize, (d, o) => BinaryPrimitives.ReadInt16BigEndian(d.AsSpan(o))),
            NetCdf3Constants.TypeUShort => ExtractArray<ushort>(data, nelems, typeSize, (d, o) => BinaryPrimitives.ReadUInt16BigEndian(d.AsSpan(o))),
            NetCdf3Constants.TypeInt => ExtractArray<int>(data, nelems, typeSize, (d, o) => BinaryPrimitives.ReadInt32BigEndian(d.AsSpan(o))),
            NetCdf3Constants.TypeUInt => ExtractArray<uint>(data, nelems, typeSize, (d, o) => BinaryPrimitives.ReadUInt32BigEndian(d.AsSpan(o))),
            NetCdf3Constants.TypeFloat => ExtractArray<float>(data, nelems, typeSize, (d, o) => BinaryPrimitives.ReadSingleBigEndian(d.AsSpan(o))),
            NetCdf3Constants.TypeDouble => ExtractArray<double>(data, nelems, typeSize, (d, o) => BinaryPrimitives.ReadDoubleBigEndian(d.AsSpan(o))),
            NetCdf3Constants.TypeInt64 => ExtractArray<long>(data, nelems, typeSize, (d, o) => BinaryPrimitives.ReadInt64BigEndian(d.AsSpan(o))),
            NetCdf3Constants.TypeUInt64 => ExtractArray<ulong>(data, nelems, typeSize, (d, o) => BinaryPrimitives.ReadUInt64BigEndian(d.AsSpan(o))),
            _ => throw new InvalidOperationException($"Unknown NC type code: {typeCode}")
        };
    }

    private static T[] ExtractArray<T>(byte[] data, long nelems, int typeSize, Func<byte[], int, T> converter)
    {
        var result = new T[nelems];
        for (int i = 0; i < nelems; i++)
        {
            result[i] = converter(data, i * typeSize);
        }

        return result;
    }

    private static void ConvertArray<T>(byte[] raw, T[] result, int typeCode, long count)
    {
        int typeSize = NetCdf3Constants.TypeSize(typeCode);
        for (long i = 0; i < count; i++)
        {
            result[i] = ConvertValue<T>(raw, typeCode, (int)(i * typeSize));
        }
    }

    private static T ConvertValue<T>(byte[] data, int typeCode, int offset)
    {
        object value = ConvertSingleValue(data, typeCode, offset);
        // A value already of type T is returned as is. Otherwise, for example a short read as
        // double, it goes through Convert.ChangeType, which throws for targets it cannot convert
        // to or that are out of range.
        if (value is T typed) return typed;
        return (T)Convert.ChangeType(value, typeof(T));
    }
}

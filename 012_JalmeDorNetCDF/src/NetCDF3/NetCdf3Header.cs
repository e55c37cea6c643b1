/*
 * Parses a NetCDF-3 header into lists of dimensions, global attributes and variables, plus the
 * record count and the byte size of one record. Parse rewinds the stream and reads the sections in
 * a fixed order: magic and version, record count, dimension list, global attribute list, variable
 * list. The version byte sets field widths for the whole parse, so every sized field goes through
 * ReadNelems, ReadVsize or ReadOffset. Name, attribute and dimension-id lengths are checked
 * against the bytes left before any buffer is allocated, and a short stream raises
 * EndOfStreamException.
 */
using System.Buffers.Binary;

namespace JalmeDor.NetCDF.NetCDF3;

internal sealed class NetCdf3Header 
{
    public List<Nc3Dimension> Dimensions { get; } = [];
    public List<Nc3Attribute> GlobalAttributes { get; } = [];
    public List<Nc3Variable> Variables { get; } = [];
    /// <summary>
    /// Taken from the fourth byte of the file: 5 selects 8-byte counts, sizes and offsets, 2
    /// selects 8-byte offsets only, and any other value is parsed with 4-byte fields.
    /// </summary>
    public byte Version { get; private set; }
    public long NumRecords { get; private set; }
    public long RecordSize { get; private set; }

    // Convenience
    private bool IsCdf5 => Version == 5;
    private bool IsCdf2 => Version == 2;
    
    /// <summary>
    /// Parse header eagerly from a seekable stream.
    /// </summary>
    public static NetCdf3Header Parse(Stream stream)
    {
        var header = new NetCdf3Header();
        header.Read(stream);
        return header;
    }
    
    private void Read(Stream stream)
    {
        Span<byte> buffer = stackalloc byte[4];
        Span<byte> buffer8 = stackalloc byte[8];

        // Parsing always starts from byte 0, so the stream must be seekable and any earlier
        // position is ignored.
        stream.Position = 0;

        // Read magic (4 bytes)
        ReadExact(stream, buffer);
        
        // We don't actually need the magic, but we do need the version number in buffer[3]
        Version = buffer[3];

        // NumRecords - size varies by format
        if (IsCdf5)
        {
            ReadExact(stream, buffer8);
            NumRecords = (long)BinaryPrimitives.ReadUInt64BigEndian(buffer8);
        }
        else
        {
            ReadExact(stream, buffer);
            NumRecords = BinaryPrimitives.ReadInt32BigEndian(buffer);
        }

        // The order is the file's layout and is also needed here: variables check their dimension
        // ids against Dimensions, and ComputeRecordSize needs both lists filled.
        ReadDimensions(stream);
        ReadAttributes(stream, GlobalAttributes);
        ReadVariables(stream);
        
        ComputeRecordSize();
    }
    
    private void ReadDimensions(Stream stream)
    {
        var (tag, count) = ReadTagCount(stream);
        // A zero tag with a zero count marks an absent list and leaves Dimensions empty; any other
        // tag that is not the dimension tag throws.
        if (tag is 0 && count is 0) return;   // ABSENT

        if (tag != NetCdf3Constants.TagDimension)
            throw new InvalidDataException($"Expected DIMENSION tag, got 0x{tag:X8}");

        for (long i = 0; i < count; i++)
        {
            var name = ReadName(stream);
            var length = ReadNelems(stream);    // dimension length uses nelems (8 bytes in CDF-5)
            Dimensions.Add(new Nc3Dimension
            {
                Name        = name,
                Length      = length,
                IsUnlimited = length == 0
            });
        }
    }
    
    private void ReadAttributes(Stream stream, List<Nc3Attribute> target)
    {
        var (tag, count) = ReadTagCount(stream);
        // Used for both the global list and each variable's own list; an absent list adds nothing
        // to target.
        if (tag is 0 && count is 0) return;

        if (tag != NetCdf3Constants.TagAttribute)
            throw new InvalidDataException($"Expected ATTRIBUTE tag, got 0x{tag:X8}");

        for (long i = 0; i < count; i++)
        {
            var name     = ReadName(stream);
            var typeCode = ReadInt32(stream);
            var nelems   = ReadNelems(stream);
            // Rejects an element count larger than the bytes left before it is multiplied by the
            // element size.
            EnsureAvailable(stream, nelems);

            // Attribute data is padded to a 4-byte boundary
            var rawData  = ReadPaddedBytes(stream, nelems * NetCdf3Constants.TypeSize(typeCode));

            target.Add(new Nc3Attribute
            {
                Name     = name,
                TypeCode = typeCode,
                Nelems   = nelems,
                RawData  = rawData
            });
        }
    }
    
    private void ReadVariables(Stream stream)
    {
        var (tag, count) = ReadTagCount(stream);
        if (tag is 0 && count is 0) return;

        if (tag != NetCdf3Constants.TagVariable)
            throw new InvalidDataException($"Expected VARIABLE tag, got 0x{tag:X8}");

        for (long i = 0; i < count; i++)
        {
            var name      = ReadName(stream);
            var ndims     = ReadNelems(stream);
            // Each dimension id takes at least 4 bytes, so a count larger than the remaining bytes divided
            // by 4 cannot be real. A negative count is also rejected here.
            if (ndims < 0 || ndims > (stream.Length - stream.Position) / 4)
                throw new InvalidDataException($"Invalid dimension count for variable '{name}': {ndims}");
            var dimIds    = new int[ndims];
            
            for (int d = 0; d < ndims; d++)
            {
                long dimId = ReadNelems(stream);
                // Ids must point at dimensions already read, which is what lets IsRecordVariable
                // index the list without its own range check.
                if (dimId < 0 || dimId >= Dimensions.Count)
                    throw new InvalidDataException($"Variable '{name}' references unknown dimension id {dimId}");
                dimIds[d] = (int)dimId;
            }

            var attrs     = new List<Nc3Attribute>();
            ReadAttributes(stream, attrs);

            // Type, vsize and begin follow the variable's attribute list, so ReadAttributes must
            // consume that list fully first.
            var typeCode  = ReadInt32(stream);
            var vsize     = ReadVsize(stream);
            var begin     = ReadOffset(stream);

            Variables.Add(new Nc3Variable
            {
                Name         = name,
                DimensionIds = dimIds,
                Attributes   = attrs,
                TypeCode     = typeCode,
                VSize        = vsize,
                BeginOffset  = begin
            });
        }
    }
    
    /// <summary>
    /// Example: record variables with VSize 8 and 4 plus a fixed variable with VSize 400 give
    /// RecordSize 12.
    /// </summary>
    private void ComputeRecordSize()
    {
        // Record size = sum of vsize for variables that use the unlimited dimension
        long size = 0;
        foreach (var v in Variables)
        {
            if (v.IsRecordVariable(Dimensions))
                size += v.VSize;
        }
        RecordSize = size;
    }
    
    // Tag + nelems pair
    private (int tag, long count) ReadTagCount(Stream stream)
    {
        // The count uses the version-dependent width, so a list header is 8 bytes in CDF-1 and
        // CDF-2 and 12 bytes in CDF-5.
        int tag   = ReadInt32(stream);
        long nelems = ReadNelems(stream);
        return (tag, nelems);
    }

    private long ReadNelems(Stream stream)
    {
        // Counts, lengths and dimension ids are 8 bytes in CDF-5 and 4 bytes otherwise; every such
        // field in the header goes through this.
        return IsCdf5 ? ReadInt64(stream) : ReadInt32(stream);
    }

    // vsize: int32 in CDF-1/2, int64 in CDF-5
    private long ReadVsize(Stream stream) =>
        IsCdf5 ? ReadInt64(stream) : ReadInt32(stream);
    
    /// <summary>
    /// Variable begin offsets are 8 bytes in both CDF-2 and CDF-5 and 4 bytes otherwise.
    /// </summary>
    private long ReadOffset(Stream stream) =>
        (IsCdf2 || IsCdf5) ? ReadInt64(stream) : ReadInt32(stream);

    private string ReadName(Stream stream)
    {
        var nameLen = ReadNelems(stream);
        // Names are padded to 4 bytes on disk; only the first nameLen bytes are decoded as UTF-8,
        // so a 5-byte name reads 8 bytes and decodes 5.
        var bytes   = ReadPaddedBytes(stream, nameLen);
        // Strip padding
        return System.Text.Encoding.UTF8.GetString(bytes, 0, (int)nameLen);
    }

    private static byte[] ReadPaddedBytes(Stream stream, long byteCount)
    {
        // The upper bound leaves room for padding, so Pad4 can never push the size past
        // Array.MaxLength; a negative count fails here too.
        if (byteCount < 0 || byteCount > Array.MaxLength - 3)
            throw new InvalidDataException($"Invalid byte count in NetCDF3 header: {byteCount}");
        var padded = Pad4(byteCount);
        EnsureAvailable(stream, padded);
        var buf    = new byte[padded]; 
        ReadExact(stream, buf);
        return buf;
    }

    private static void EnsureAvailable(Stream stream, long byteCount)
    {
        if (byteCount < 0 || byteCount > stream.Length - stream.Position)
            throw new InvalidDataException($"NetCDF3 header declares {byteCount} bytes beyond the end of the file.");
    }

    /// <summary>
    /// Adding 3 and clearing the low two bits rounds up to a multiple of 4: 5 gives 8, 8 gives 8, 0
    /// gives 0.
    /// </summary>
    private static long Pad4(long n) => (n + 3) & ~3L;

    private static int ReadInt32(Stream stream)
    {
        Span<byte> buffer = stackalloc byte[4];
        ReadExact(stream, buffer);
        return BinaryPrimitives.ReadInt32BigEndian(buffer);
    }

    private static long ReadInt64(Stream stream)
    {
        Span<byte> buffer = stackalloc byte[8];
        ReadExact(stream, buffer);
        return BinaryPrimitives.ReadInt64BigEndian(buffer);
    }

    private static void ReadExact(Stream stream, Span<byte> buffer)
    {
        int total = 0;
        // Stream.Read may return fewer bytes than asked, so the loop continues until the span is
        // full; a zero read means the file ended early.
        while (total < buffer.Length)
        {
            int read = stream.Read(buffer[total..]);
            if (read == 0)
                throw new EndOfStreamException("Unexpected end of NetCDF3 file.");
            total += read;
        }
    }

}

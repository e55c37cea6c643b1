/*
 * Opens a classic-format file read-only, parses its header, and builds the root group's dimension,
 * variable and global attribute dictionaries, all sharing one stream and one data reader. The
 * format enum comes from the version byte the caller passes in, not from the parsed header. The
 * stream stays open after Open returns, since the variables are given the shared reader over it,
 * and Dispose closes it once.
 */
using JalmeDor.NetCDF.Model;

namespace JalmeDor.NetCDF.NetCDF3;

/// <summary>
/// NetCDF-3 file implementation.
/// </summary>
internal sealed class NetCdf3File : NetCdf3Group, INetCdfFile
{
    private readonly Stream _stream;
    private bool _disposed;

    private NetCdf3File(string filePath, NetCdfFormat format, Stream stream,
        IReadOnlyDictionary<string, INetCdfDimension> dimensions,
        IReadOnlyDictionary<string, INetCdfVariable> variables,
        IReadOnlyDictionary<string, INetCdfAttribute> attributes)
        : base("/", "/", dimensions, variables, attributes)
    {
        FilePath = filePath;
        Format = format;
        _stream = stream;
    }

    public string FilePath { get; }

    public NetCdfFormat Format { get; }

    /// <summary>
    /// Open a NetCDF-3 classic file from a file path.
    /// </summary>
    public static NetCdf3File Open(string filePath, byte version)
    {
        // FileShare.Read lets other readers open the file concurrently but refuses writers while
        // this stream is open.
        var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
        try
        {
            var header = NetCdf3Header.Parse(stream);
            var dataReader = new NetCdf3DataReader(stream, header);

            NetCdfFormat format = version switch
            {
                NetCdf3Constants.VersionClassic => NetCdfFormat.Classic,
                NetCdf3Constants.Version64BitOffset => NetCdfFormat.Classic64BitOffset,
                NetCdf3Constants.Version64BitData => NetCdfFormat.Classic64BitData,
                _ => throw new InvalidDataException($"Unknown CDF version: {version}")
            };

            var dimensions = BuildDimensions(header);
            var attributes = BuildAttributes(header.GlobalAttributes);
            var variables = BuildVariables(header, dataReader, dimensions);

            return new NetCdf3File(filePath, format, stream, dimensions, variables, attributes);
        }
        catch
        {
            stream.Dispose();
            throw;
        }
    }

    private static Dictionary<string, INetCdfDimension> BuildDimensions(NetCdf3Header header)
    {
        var result = new Dictionary<string, INetCdfDimension>();
        foreach (var dim in header.Dimensions)
        {
            // Indexer assignment means a duplicate name replaces the earlier entry instead of
            // throwing.
            result[dim.Name] = new NetCdf3Dimension(dim, header.NumRecords);
        }

        return result;
    }

    internal static Dictionary<string, INetCdfAttribute> BuildAttributes(List<Nc3Attribute> attrs)
    {
        var result = new Dictionary<string, INetCdfAttribute>();
        foreach (var attr in attrs)
        {
            result[attr.Name] = new NetCdf3Attribute(attr);
        }

        return result;
    }

    private static Dictionary<string, INetCdfVariable> BuildVariables(
        NetCdf3Header header,
        NetCdf3DataReader reader,
        Dictionary<string, INetCdfDimension> allDimensions)
    {
        var result = new Dictionary<string, INetCdfVariable>();
        foreach (var variable in header.Variables)
        {
            var varDims = new List<INetCdfDimension>();
            // Dimension IDs index header.Dimensions by position, and the wrapper is then found by
            // name, so variables share the same dimension objects as the root group.
            foreach (int dimId in variable.DimensionIds)
            {
                var dim = header.Dimensions[dimId];
                varDims.Add(allDimensions[dim.Name]);
            }

            var varAttrs = BuildAttributes(variable.Attributes);

            result[variable.Name] = new NetCdf3Variable(variable, reader, varDims, varAttrs);
        }

        return result;
    }

    public void Dispose()
    {
        if (!_disposed)
        {
            _stream.Dispose();
            _disposed = true;
        }
    }
}

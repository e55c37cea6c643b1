/*
 * Opens an HDF5 file through PureHDF and builds its root group with a dimension resolver bound to
 * the same handle. It tells NetCDF-4 classic apart from plain NetCDF-4. The group members forward
 * to that root group, so callers can use the file itself as "/". This object owns the native
 * handle and releases it in Dispose.
 */
using PureHDF;
using PureHDF.VOL.Native;
using JalmeDor.NetCDF.Model;

namespace JalmeDor.NetCDF.NetCDF4;

/// <summary>
/// Read implementation for NetCDF-4/HDF5 files.
/// Wraps PureHDF's H5File into our INetCdfFile abstraction.
/// </summary>
internal sealed class NetCdf4File : INetCdfFile, INetCdfGroup, IDisposable
{
    private readonly NativeFile _h5File;
    private readonly NetCdf4Group _rootGroup;

    private NetCdf4File(string filePath, NetCdfFormat format, NativeFile h5File, NetCdf4Group rootGroup)
    {
        FilePath = filePath;
        Format = format;
        _h5File = h5File;
        _rootGroup = rootGroup;
    }

    public string FilePath { get; }
    public NetCdfFormat Format { get; }

    // INetCdfGroup implementation (root group perspective)
    public string Name => "/";
    public string Path => "/";
    public IReadOnlyDictionary<string, INetCdfDimension> Dimensions => _rootGroup.Dimensions;
    public IReadOnlyDictionary<string, INetCdfVariable> Variables => _rootGroup.Variables;
    public IReadOnlyDictionary<string, INetCdfAttribute> Attributes => _rootGroup.Attributes;
    public IReadOnlyDictionary<string, INetCdfGroup> Groups => _rootGroup.Groups;

    public INetCdfGroup? GetGroup(string name) => _rootGroup.GetGroup(name);
    public INetCdfVariable? GetVariable(string name) => _rootGroup.GetVariable(name);

    /// <summary>
    /// Opens a NetCDF-4 (HDF5) file.
    /// </summary>
    public static NetCdf4File Open(string filePath)
    {
        var h5File = H5File.OpenRead(filePath);
        // If building the root group or detecting the format throws, the catch disposes the handle
        // before rethrowing. Without that, a failed open would leave the file handle open.
        try
        {
            // The resolver needs the root file so that DIMENSION_LIST object references can be
            // dereferenced from anywhere in the hierarchy.
            var resolver = new NetCdf4DimensionResolver(h5File);
            var rootGroup = new NetCdf4Group(h5File, resolver, "/");

            // Detect format flavour
            var format = DetectFormat(h5File);

            return new NetCdf4File(filePath, format, h5File, rootGroup);
        }
        catch
        {
            h5File.Dispose();
            throw;
        }
    }

    private static NetCdfFormat DetectFormat(NativeFile h5File)
    {
        if (h5File.AttributeExists(NetCdf4Constants.Nc3Strict))
            return NetCdfFormat.NetCdf4Classic;

        return NetCdfFormat.NetCdf4;
    }

    /// <summary>
    /// Closes the handle opened in Open, which the root group and resolver were built over.
    /// </summary>
    public void Dispose()
    {
        _h5File.Dispose();
    }
}

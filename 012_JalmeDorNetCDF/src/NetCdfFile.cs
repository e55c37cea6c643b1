using JalmeDor.NetCDF.Model;
using JalmeDor.NetCDF.NetCDF3;
using JalmeDor.NetCDF.NetCDF4;

namespace JalmeDor.NetCDF;

/// <summary>
/// Factory for creating and opening NetCDF files.
/// </summary>
public static class NetCdfFile
{
    private const int MagicSize = 8;

    /// <summary>
    /// Creates a new NetCDF file for writing.
    /// </summary>
    /// <param name="path">The file path.</param>
    /// <param name="format">The format (defaults to NetCDF-4 / HDF5).</param>
    /// <returns>A builder for constructing the file.</returns>
    public static INetCdfFileBuilder Create(
        string path,
        NetCdfFormat format = NetCdfFormat.NetCdf4) => format switch
        {
            NetCdfFormat.Classic or NetCdfFormat.Classic64BitOffset =>
                new NetCdf3FileWriter(path, format),
            NetCdfFormat.NetCdf4 =>
                new NetCdf4FileWriter(path),
            _ => throw new NotSupportedException($"Writing NetCDF format '{format}' is not supported.")
        };

    /// <summary>
    /// Opens an existing NetCDF file (auto-detects NC3 or HDF5 by magic bytes).
    /// </summary>
    public static INetCdfFile Open(string path)
    {
        // Checked up front so a missing path gives a clear error rather than one from the stream
        // constructor.
        if (!File.Exists(path))
            throw new FileNotFoundException($"NetCDF file not found: {path}", path);

        // Detect format from magic bytes
        Span<byte> magic = stackalloc byte[MagicSize];
        // The stream is closed before the format-specific opener reopens the path, so no handle is
        // held twice.
        using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
            var read = fs.Read(magic);
            // Fewer than eight bytes cannot hold the HDF5 signature, and every valid classic
            // header is longer as well.
            if (read < MagicSize)
                throw new InvalidDataException("File is too small to be a valid NetCDF file.");
        }

        // NC3 checks first (4-byte "CDF" prefix)
        if (magic[0] == 'C' && magic[1] == 'D' && magic[2] == 'F')
        {
            byte ver = magic[3];
            // Only these version bytes are passed on; the version is handed to the reader so it
            // can pick offset widths.
            if (ver == 0x01 || ver == 0x02 || ver == 0x05)
                return NetCdf3File.Open(path, ver);

            // A file starting with "CDF" but an unknown version is rejected here and never tried
            // as HDF5.
            throw new InvalidDataException($"Unknown CDF version byte: 0x{ver:X2}");
        }

        // HDF5 (8-byte \211HDF\r\n\032\n)
        if (magic.SequenceEqual(NetCdf4Constants.Hdf5Magic))
            return NetCdf4File.Open(path);

        // Only the first four bytes are shown, enough to tell the two signatures apart.
        throw new InvalidDataException(
            $"File does not have a recognized NetCDF or HDF5 magic signature. " +
            $"First bytes: {magic[0]:X2} {magic[1]:X2} {magic[2]:X2} {magic[3]:X2}");
    }
}

/*
 * Holds the byte values, header tags and type codes used to recognise and parse classic-format
 * files. It also holds TypeSize, which gives the on-disk width of one element of each type; the
 * data reader relies on it for its offset and buffer-size calculations.
 */
namespace JalmeDor.NetCDF.NetCDF3;

/// <summary>
/// Constants for NetCDF-3 classic file format.
/// </summary>
internal static class NetCdf3Constants
{
    public const byte MagicC = 0x43; // 'C'
    public const byte MagicD = 0x44; // 'D'
    public const byte MagicF = 0x46; // 'F'

    // Version bytes
    public const byte VersionClassic = 0x01;
    public const byte Version64BitOffset = 0x02;
    public const byte Version64BitData = 0x05;

    // Tags
    public const int TagZero = 0x00000000;
    public const int TagDimension = 0x0000000A;
    public const int TagVariable = 0x0000000B;
    public const int TagAttribute = 0x0000000C;

    // Type codes
    public const int TypeByte = 1;
    public const int TypeChar = 2;
    public const int TypeShort = 3;
    public const int TypeInt = 4;
    public const int TypeFloat = 5;
    public const int TypeDouble = 6;
    public const int TypeUByte = 7;   // NC_UBYTE
    public const int TypeUShort = 8;  // NC_USHORT
    public const int TypeUInt = 9;    // NC_UINT
    public const int TypeInt64 = 10;  // NC_INT64
    public const int TypeUInt64 = 11; // NC_UINT64

    /// <summary>
    /// Sizes are bytes per element, so a TypeShort variable with 10 elements occupies 20 bytes. An
    /// unknown code throws rather than returning a size, so no caller computes an empty buffer from
    /// bad input.
    /// </summary>
    public static int TypeSize(int typeCode) => typeCode switch
    {
        TypeByte => 1,
        TypeChar => 1,
        TypeShort => 2,
        TypeInt => 4,
        TypeFloat => 4,
        TypeDouble => 8,
        TypeUByte => 1,
        TypeUShort => 2,
        TypeUInt => 4,
        TypeInt64 => 8,
        TypeUInt64 => 8,
        _ => throw new InvalidOperationException($"Unknown NC type code: {typeCode}")
    };
}

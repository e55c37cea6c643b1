/*
 * Holds the HDF5 file signature and the names of attributes NetCDF-4 uses for bookkeeping.
 * NetCdfFile.Open matches the signature, the dimension resolver reads the dimension-scale names,
 * and NetCdf4File checks Nc3Strict.
 */
namespace JalmeDor.NetCDF.NetCDF4;

/// <summary>
/// Byte string constants for NetCDF-4 special HDF5 attributes.
/// </summary>
internal static class NetCdf4Constants
{
    /// <summary>
    /// NetCdfFile.Open compares this with SequenceEqual against exactly eight bytes it reads, so
    /// its length must stay eight.
    /// </summary>
    public static readonly byte[] Hdf5Magic =
    [
        0x89, // \211
        0x48, // H
        0x44, // D
        0x46, // F
        0x0D, // \r
        0x0A, // \n
        0x1A, // \032
        0x0A  // \n
    ];

    /// <summary>
    /// DetectFormat tests only whether this attribute exists on the root, never its value.
    /// </summary>
    public const string Nc3Strict = "_nc3_strict";
    public const string NcProperties = "_NCProperties";
    public const string ClassAttr = "CLASS";
    public const string ClassDimensionScale = "DIMENSION_SCALE";
    public const string NameAttr = "NAME";
    public const string DimensionList = "DIMENSION_LIST";
    public const string ReferenceList = "REFERENCE_LIST";
    public const string NetCdf4Dimid = "_Netcdf4Dimid";
    public const string Coordinates = "_Netcdf4Coordinates";
    /// <summary>
    /// IsDimensionOnlyStub matches NAME values that begin with this text, so it must stay verbatim.
    /// </summary>
    public const string DimWithoutVarPrefix = "This is a netCDF dimension but not a netCDF variable";

    /// <summary>
    /// The default string comparer makes lookups case-sensitive.
    /// </summary>
    public static readonly HashSet<string> InternalAttributes =
    [
        ClassAttr,
        NameAttr,
        DimensionList,
        ReferenceList,
        NetCdf4Dimid,
        Coordinates,
        Nc3Strict,
        NcProperties
    ];
}

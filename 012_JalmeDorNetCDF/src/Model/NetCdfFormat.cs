namespace JalmeDor.NetCDF.Model;

/// <summary>
/// Represents the NetCDF file format version
/// </summary>
public enum NetCdfFormat
{
    /// <summary>Classic format (NetCDF-3 CDF-1)</summary>
    Classic,
    
    /// <summary>64-bit offset format (NetCDF-3 CDF-2)</summary>
    Classic64BitOffset,
    
    /// <summary>64-bit data format (NetCDF-3 CDF-5)</summary>
    Classic64BitData,
    
    /// <summary>NetCDF-4/HDF5 format</summary>
    NetCdf4,
    
    /// <summary>NetCDF-4/HDF5 classic mode</summary>
    NetCdf4Classic
}

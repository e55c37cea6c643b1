namespace JalmeDor.NetCDF.Model;

/// <summary>
/// Represents the data types supported by NetCDF
/// </summary>
public enum NetCdfDataType
{
    /// <summary>8-bit signed integer</summary>
    Byte,
    
    /// <summary>Single character (8-bit)</summary>
    Char,
    
    /// <summary>16-bit signed integer</summary>
    Short,
    
    /// <summary>32-bit signed integer</summary>
    Int,
    
    /// <summary>32-bit floating point</summary>
    Float,
    
    /// <summary>64-bit floating point</summary>
    Double,
    
    /// <summary>8-bit unsigned integer</summary>
    UByte,
    
    /// <summary>16-bit unsigned integer</summary>
    UShort,
    
    /// <summary>32-bit unsigned integer</summary>
    UInt,
    
    /// <summary>64-bit signed integer</summary>
    Int64,
    
    /// <summary>64-bit unsigned integer</summary>
    UInt64,
    
    /// <summary>String (NetCDF-4 only)</summary>
    String
}

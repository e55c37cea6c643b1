using System;
namespace CoordinateSharp;
/// <summary>
/// Specifies the method a coordinate is to be represented in (Lat/Long, UTM, MGRS, ECEF, etc.)
/// </summary>
[Serializable]
[Flags]
public enum Coordinate_Datum
{
    /// <summary>
    /// Lat/Long
    /// </summary>
    LAT_LONG = 0b000_000_001,
    /// <summary>
    /// UTM/MGRS
    /// </summary>
    UTM_MGRS = 0b000_000_010,
    /// <summary>
    /// ECEF
    /// </summary>
    ECEF = 0b000_000_100
}

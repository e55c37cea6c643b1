using System;

namespace CoordinateSharp;
/// <summary>
/// Discrete representation of recognized parsing formats and valid combinations
/// </summary>
[Serializable]
public enum Parse_Format_Type
{
    /// <summary>
    /// No Parse Format (Invalid)
    /// </summary>
    None,
    /// <summary>
    /// Signed Degree (+/- Degree)
    /// </summary>
    Signed_Degree,
    /// <summary>
    /// DD (Decimal Degree)
    /// </summary>
    Decimal_Degree,
    /// <summary>
    /// DMM/DecDeg (Degree Decimal Minutes)
    /// </summary>
    Degree_Decimal_Minute,
    /// <summary>
    /// DMS (Degree Minutes Seconds)
    /// </summary>
    Degree_Minute_Second,
    /// <summary>
    /// UTM (Universal Transverse Mercator)
    /// </summary>
    UTM,
    /// <summary>
    /// MGRS (Military Grid References System)
    /// </summary>
    MGRS,
    /// <summary>
    /// Cartesian Spherical (XYZ)
    /// </summary>
    Cartesian_Spherical,
    /// <summary>
    /// Cartesian ECEF
    /// </summary>
    Cartesian_ECEF
}

using System;
namespace CoordinateSharp;
/// <summary>
/// Expensive operations that can be performed on initialization of a new Coordiante class object.
/// </summary>
[Flags]
[Serializable]
public enum EagerLoadType
{
    /// <summary>
    /// UTM and MGRS Format Loading
    /// </summary>
    UTM_MGRS = 0b000_000_001,
    /// <summary>
    /// Celestial Properties Loading
    /// </summary>
    Celestial = 0b000_000_010,
    /// <summary>
    /// Cartesian Format Loading
    /// </summary>
    Cartesian = 0b000_000_100,
    /// <summary>
    /// ECEF Format Loading
    /// </summary>
    ECEF = 0b000_001_000
}

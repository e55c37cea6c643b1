using System;
namespace CoordinateSharp;
/// <summary>
/// Types of lunar eclipse.
/// </summary>
[Serializable]
public enum LunarEclipseType
{
    /// <summary>
    /// Penumbral Lunar Eclipse
    /// </summary>
    Penumbral,
    /// <summary>
    /// Partial Lunar Eclipse
    /// </summary>
    Partial,
    /// <summary>
    /// Total Lunar Eclipse
    /// </summary>
    Total
}

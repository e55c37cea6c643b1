using System;

namespace CoordinateSharp;
/// <summary>
/// Describes the type of eclipse.
/// </summary>
[Serializable]
public enum SolarEclipseType
{
    /// <summary>
    /// Observer within the penumbra only.
    /// </summary>
    Partial,
    /// <summary>
    /// Moon near apogee; observer within the antumbra.
    /// </summary>
    Annular,
    /// <summary>
    /// Moon near perigee; observer within the umbra.
    /// </summary>
    Total
}

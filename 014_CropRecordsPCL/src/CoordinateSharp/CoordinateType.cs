using System;
namespace CoordinateSharp;
/// <summary>
/// Defines the coordinate type (Latitude or Longitude)
/// </summary>
[Serializable]
public enum CoordinateType
{
    /// <summary>
    /// Latitude
    /// </summary>
    Lat,
    /// <summary>
    /// Longitude
    /// </summary>
    Long
}

using System;
namespace CoordinateSharp;
/// <summary>
/// Describes the Lat/Long geometrical shape (sphere or ellipsoid.)
/// </summary>
[Serializable]
public enum Shape
{
    /// <summary>
    /// Spherical shape (a = 6371.0)
    /// </summary>
    Sphere,
    /// <summary>
    /// Ellipsoidal shape (oblate spheroid)
    /// </summary>
    Ellipsoid//WGS84
}

namespace CoordinateSharp;
/// <summary>
/// Internal to the library. Marks whether the moon is at its nearest or farthest point from Earth.
/// </summary>
internal enum MoonDistanceType
{
    /// <summary>
    /// Moon is currently at its closest position to the Earth.
    /// </summary>
    Perigee,
    /// <summary>
    /// Moon is currently at its furthest position from the Earth.
    /// </summary>
    Apogee
}

using System;
namespace CoordinateSharp;
/// <summary>
/// Coordinate type. N = north, E = east, S= south, W = west
/// </summary>
[Serializable]
public enum CoordinatesPosition
{
    /// <summary>
    /// North
    /// </summary>
    N,

    /// <summary>
    /// East
    /// </summary>
    E,

    /// <summary>
    /// South
    /// </summary>
    S,

    /// <summary>
    /// West
    /// </summary>
    W
}

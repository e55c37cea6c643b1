namespace CoordinateSharp;

/// <summary>
/// Types of distance recognized by Distance Related Object methods.
/// </summary>
public enum DistanceType
{
    /// <summary>
    /// Meters (m)
    /// </summary>
    Meters,

    /// <summary>
    /// Kilometers (km)
    /// </summary>
    Kilometers,

    /// <summary>
    /// Feet (ft)
    /// </summary>
    Feet,

    /// <summary>
    /// Miles (mi)
    /// </summary>
    Miles,

    /// <summary>
    /// Nautical Miles (nmi)
    /// </summary>
    NauticalMiles
}

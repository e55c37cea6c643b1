using System;
namespace CoordinateSharp;
/// <summary>
/// Describes the state of the sun or moons position (i.e. Rise/Set, Rise Only, Set Only, No Set, No Rise, etc.)
/// </summary>
[Serializable]
public enum CelestialStatus
{
    /// <summary>
    /// Object rises and sets.
    /// </summary>
    RiseAndSet,

    /// <summary>
    /// Always below the horizon.
    /// </summary>
    DownAllDay,

    /// <summary>
    /// Always above the horizon.
    /// </summary>
    UpAllDay,

    /// <summary>
    /// Currently above the horizon. Will set, but not rise within the next 24 hours.
    /// </summary>
    NoRise,

    /// <summary>
    /// Currently below the horizon. Will rise, but not set within the next 24 hours.
    /// </summary>
    NoSet
}

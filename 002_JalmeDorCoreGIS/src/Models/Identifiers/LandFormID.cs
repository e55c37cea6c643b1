/*
 * Wraps a landform number in its own uint type with record-struct value equality, so the compiler
 * rejects a watershed or zone id where a landform id is expected.
 */
using JalmeDor.Core.GIS.Contracts;

namespace JalmeDor.Core.GIS.Models.Identifiers;

/// <summary>
/// A LandFormID held as a uint; 0 is empty and uint.MaxValue the sentinel.
/// </summary>
public readonly record struct LandFormID(uint Value) : IBoundedSentinelValue<LandFormID>
{
    public static LandFormID MinValue => new(uint.MinValue);
    public static LandFormID MaxValue => new(uint.MaxValue);
    public static LandFormID Empty => MinValue;
    public static LandFormID SentinelValue => MaxValue;
    public bool IsEmpty => Value == 0;
    public bool IsValid => Value != 0;
    public bool IsSentinel => Value == uint.MaxValue;

    public static explicit operator uint(LandFormID id) => id.Value;
    /// <summary>
    /// In an unchecked context, values above int.MaxValue wrap: the sentinel uint.MaxValue gives
    /// -1.
    /// </summary>
    public static explicit operator int(LandFormID id) => (int)id.Value;

    public override string ToString() => Value.ToString();
}

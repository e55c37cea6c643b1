/*
 * Wraps a zone number in its own uint type with record-struct value equality, so the compiler
 * rejects a watershed or landform id where a zone id is expected.
 */
using JalmeDor.Core.GIS.Contracts;

namespace JalmeDor.Core.GIS.Models.Identifiers;

/// <summary>
/// A ZoneID held as a uint; 0 is empty and uint.MaxValue the sentinel.
/// </summary>
public readonly record struct ZoneID(uint Value) : IBoundedSentinelValue<ZoneID>
{
    public static ZoneID MinValue => new(uint.MinValue);
    public static ZoneID MaxValue => new(uint.MaxValue);
    public static ZoneID Empty => MinValue;
    public static ZoneID SentinelValue => MaxValue;
    public bool IsEmpty => Value == 0;
    public bool IsValid => Value != 0;
    public bool IsSentinel => Value == uint.MaxValue;

    public static explicit operator uint(ZoneID id) => id.Value;
    /// <summary>
    /// In an unchecked context, values above int.MaxValue wrap: the sentinel uint.MaxValue gives
    /// -1.
    /// </summary>
    public static explicit operator int(ZoneID id) => (int)id.Value;

    public override string ToString() => Value.ToString();
}

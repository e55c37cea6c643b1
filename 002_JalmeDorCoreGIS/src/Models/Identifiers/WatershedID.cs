/*
 * Wraps a watershed number in its own uint type with record-struct value equality, so the compiler
 * rejects a landform or zone id where a watershed id is expected.
 */
using JalmeDor.Core.GIS.Contracts;

namespace JalmeDor.Core.GIS.Models.Identifiers;

/// <summary>
/// A WatershedID held as a uint; 0 is empty and uint.MaxValue the sentinel.
/// </summary>
public readonly record struct WatershedID(uint Value) : IBoundedSentinelValue<WatershedID>
{
    public static WatershedID MinValue => new(uint.MinValue);
    public static WatershedID MaxValue => new(uint.MaxValue);
    public static WatershedID Empty => MinValue;
    public static WatershedID SentinelValue => MaxValue;
    public bool IsEmpty => Value == 0;
    public bool IsValid => Value != 0;
    public bool IsSentinel => Value == uint.MaxValue;

    public static explicit operator uint(WatershedID id) => id.Value;
    /// <summary>
    /// In an unchecked context, values above int.MaxValue wrap: the sentinel uint.MaxValue gives
    /// -1.
    /// </summary>
    public static explicit operator int(WatershedID id) => (int)id.Value;

    public override string ToString() => Value.ToString();
}

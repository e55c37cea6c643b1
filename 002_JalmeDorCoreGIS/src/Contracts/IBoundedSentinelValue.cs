namespace JalmeDor.Core.GIS.Contracts;

/// <summary>
/// A cell value with bounds, an empty value and a sentinel, compared by value.
/// </summary>
public interface IBoundedSentinelValue<T> : IBoundedValue<T>, ISentinelValue<T>, IEquatable<T>
    where T : IBoundedSentinelValue<T>
{
}

/*
 * Declares a static sentinel value and an instance flag reporting whether a value is that
 * sentinel.
 */
namespace JalmeDor.Core.GIS.Contracts;

public interface ISentinelValue<T> where T : ISentinelValue<T>
{
    static abstract T SentinelValue { get; }
    bool IsSentinel { get; }
}

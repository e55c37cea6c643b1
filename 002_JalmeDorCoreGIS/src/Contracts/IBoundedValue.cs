/*
 * Declares static minimum, maximum and empty values, plus per-instance emptiness and validity
 * checks, for self-referencing types.
 */
namespace JalmeDor.Core.GIS.Contracts;

public interface IBoundedValue<T> where T : IBoundedValue<T>
{
    static abstract T MinValue { get; }
    static abstract T MaxValue { get; }
    static abstract T Empty { get; }
    bool IsEmpty { get; }
    bool IsValid { get; }
}

namespace JalmeDor.Core.GIS.Rasters.Semantics;

/// <summary>
/// Tells whether a cell holds no data: the cell types' Empty values are all zeros, so a cell is
/// empty when it equals default(T) (0, a transparent colour, an all-zero cell).
/// </summary>
public static class EmptyCheck<T>
{
    public static readonly Func<T, bool> IsEmpty = value => EqualityComparer<T>.Default.Equals(value, default);
}

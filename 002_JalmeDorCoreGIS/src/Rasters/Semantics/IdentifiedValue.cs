/*
 * Maps each supported cell type to a factory for its zero or Empty value, the counterpart of
 * FullyIdentifiedValue, read through the static Get delegate.
 */
namespace JalmeDor.Core.GIS.Rasters.Semantics;

public static class IdentifiedValue<T>
{
    private static readonly Dictionary<Type, object> _values = new()
    {
        { typeof(int), new Func<int>(() => 0) },
        { typeof(uint), new Func<uint>(() => 0u) },
        { typeof(float), new Func<float>(() => 0f) },
        { typeof(Models.Polygrids.PolygridCell), new Func<Models.Polygrids.PolygridCell>(() => Models.Polygrids.PolygridCell.Empty) },
        { typeof(Models.Hydrogrids.HydrogridCell), new Func<Models.Hydrogrids.HydrogridCell>(() => Models.Hydrogrids.HydrogridCell.Empty) },
        { typeof(Processing.Partitioning.SpatialPartitioningCell<Models.Identifiers.ZoneID>), new Func<Processing.Partitioning.SpatialPartitioningCell<Models.Identifiers.ZoneID>>(() => Processing.Partitioning.SpatialPartitioningCell<Models.Identifiers.ZoneID>.Empty) }
    };

    /// <summary>
    /// Fixed once per closed T by the static initializer; a type missing from the table throws,
    /// wrapped in a TypeInitializationException, the first time IdentifiedValue&lt;T&gt; is
    /// touched.
    /// </summary>
    public static readonly Func<T> Get = _values.GetValueOrDefault(typeof(T)) as Func<T> ?? throw new NotImplementedException($"IdentifiedValue not implemented for type {typeof(T)}");
}

/*
 * Maps each supported cell type to a factory for a value with every identifier field set: 1 for
 * the numeric, polygrid and hydrogrid types, and a fixed large uint for the partitioning cell,
 * whose zone key stays empty.
 */
namespace JalmeDor.Core.GIS.Rasters.Semantics;

public static class FullyIdentifiedValue<T>
{
    private static readonly Dictionary<Type, object> _values = new()
    {
        { typeof(int), new Func<int>(() => 1) },
        { typeof(uint), new Func<uint>(() => 1u) },
        { typeof(float), new Func<float>(() => 1f) },
        { typeof(Models.Polygrids.PolygridCell), new Func<Models.Polygrids.PolygridCell>(() => new (1u, 1u, 1u)) },
        { typeof(Models.Hydrogrids.HydrogridCell), new Func<Models.Hydrogrids.HydrogridCell>(() => new (1u, 1u)) },
        { typeof(Processing.Partitioning.SpatialPartitioningCell<Models.Identifiers.ZoneID>), new Func<Processing.Partitioning.SpatialPartitioningCell<Models.Identifiers.ZoneID>>(() => new (Models.Identifiers.ZoneID.Empty, 4_294_967_294u, 4_294_967_294u, 4_294_967_294u)) }
    };

    /// <summary>
    /// Bound once per T at type initialization; an unsupported T throws there, surfacing as a
    /// TypeInitializationException on first use.
    /// </summary>
    public static readonly Func<T> Get = _values.GetValueOrDefault(typeof(T)) as Func<T> ?? throw new NotImplementedException($"FullyIdentifiedValue not implemented for type {typeof(T)}");
}

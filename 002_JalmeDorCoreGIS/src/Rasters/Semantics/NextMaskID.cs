/*
 * Maps each supported cell type to a function that subtracts one from each identifier field,
 * leaving the zone, watershed or key component unchanged; for example, a PolygridCell (z, 7, 3)
 * becomes (z, 6, 2).
 */
using JalmeDor.Core.GIS.Rasters.Processing.Partitioning;

namespace JalmeDor.Core.GIS.Rasters.Semantics;

public static class NextMaskID<T>
{
    private static readonly Dictionary<Type, object> _generators = new()
    {
        { typeof(int), new Func<int, int>(v => v - 1) },
        { typeof(uint), new Func<uint, uint>(v => v - 1u) },
        { typeof(float), new Func<float, float>(v => v - 1f) },
        { typeof(Models.Polygrids.PolygridCell), new Func<Models.Polygrids.PolygridCell, Models.Polygrids.PolygridCell>(c => new (c.ZoneID.Value, c.WatershedID.Value - 1u, c.LandFormID.Value - 1u)) },
        { typeof(Models.Hydrogrids.HydrogridCell), new Func<Models.Hydrogrids.HydrogridCell, Models.Hydrogrids.HydrogridCell>(c => new (c.WatershedID.Value, c.LandFormID.Value - 1u)) },
        { typeof(SpatialPartitioningCell<Models.Identifiers.ZoneID>), new Func<SpatialPartitioningCell<Models.Identifiers.ZoneID>, SpatialPartitioningCell<Models.Identifiers.ZoneID>>(c => new (c.Key, c.PolygonID - 1u, c.PartitionID - 1u, c.WorkUnitID - 1u)) }
    };

    /// <summary>
    /// The delegate is fixed per T at type initialization, and an unsupported T throws there; a
    /// uint field at 0 wraps to uint.MaxValue under C#'s default unchecked arithmetic.
    /// </summary>
    public static readonly Func<T, T> Next = _generators.GetValueOrDefault(typeof(T)) as Func<T, T> ?? throw new NotImplementedException($"NextMaskID not implemented for type {typeof(T)}");
}

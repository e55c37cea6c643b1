using JalmeDor.Core.GIS.Rasters.Processing.Partitioning;

namespace JalmeDor.Core.GIS.Models.Identifiers;

public static class PartitionedZoneIDCellConvertors
{
    /// <summary>
    /// Each value becomes the zone key of an unpartitioned cell, one cell per value in order.
    /// </summary>
    public static SpatialPartitioningCell<ZoneID>[] FromUints(uint[] values)
    {
        return values.Select(value => new SpatialPartitioningCell<ZoneID>(new ZoneID(value), 0, 0, 0)).ToArray();
    }
}

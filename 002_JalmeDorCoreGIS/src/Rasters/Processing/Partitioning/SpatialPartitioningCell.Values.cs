namespace JalmeDor.Core.GIS.Rasters.Processing.Partitioning
{
    /// <summary>
    /// The reserved values: all-zero is the minimum (and Empty), all-maximum the sentinel, and the
    /// mask one below it in every id, so a masked cell is neither empty nor the sentinel.
    /// </summary>
    public partial struct SpatialPartitioningCell<T>
    {
        public static SpatialPartitioningCell<T> MinValue => new(T.MinValue, 0, 0, 0);

        public static SpatialPartitioningCell<T> MaxValue => new(T.MaxValue, uint.MaxValue, uint.MaxValue, uint.MaxValue);

        public static SpatialPartitioningCell<T> SentinelValue => MaxValue;

        public static SpatialPartitioningCell<T> MaskValue => new(T.MaxValue, uint.MaxValue - 1, uint.MaxValue - 1, uint.MaxValue - 1);
    }
}

namespace JalmeDor.Core.GIS.Rasters.Processing.Partitioning
{
    /// <summary>
    /// The bounds: all-zero is the minimum (and Empty), all-maximum the maximum and the sentinel.
    /// </summary>
    public partial struct SpatialPartitioningCell<T>
    {
        public static SpatialPartitioningCell<T> MinValue => new(T.MinValue, 0, 0, 0);

        public static SpatialPartitioningCell<T> MaxValue => new(T.MaxValue, uint.MaxValue, uint.MaxValue, uint.MaxValue);

        public static SpatialPartitioningCell<T> SentinelValue => MaxValue;
    }
}

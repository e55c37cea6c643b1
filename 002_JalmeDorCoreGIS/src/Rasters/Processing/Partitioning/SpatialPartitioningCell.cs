/*
 * Immutable raster cell value carrying a key plus polygon, partition and work unit IDs, with
 * equality and hashing over all four fields. Raster routines such as the flood fill compare cells
 * with Equals, so two cells match only when the key and every ID agree.
 */
using JalmeDor.Core.GIS.Contracts;

namespace JalmeDor.Core.GIS.Rasters.Processing.Partitioning
{
    /// <summary>
    /// Represents a spatial partitioning cell that combines a key, a polygon ID, a partition ID and a work unit ID.
    /// </summary>
    public partial struct SpatialPartitioningCell<T> : IBoundedSentinelValue<SpatialPartitioningCell<T>>
        where T : struct, IEquatable<T>, IBoundedSentinelValue<T>
    {
        public T Key { get; }

        public uint PolygonID { get; }

        public uint PartitionID { get; }

        public uint WorkUnitID { get; }

        /// <summary>
        /// Empty is defined as MinValue, so IsEmpty and IsValid depend on whatever MinValue holds;
        /// IsValid is simply the negation of IsEmpty.
        /// </summary>
        public static SpatialPartitioningCell<T> Empty => MinValue;

        public bool IsEmpty => this == Empty;

        public bool IsSentinel => this == SentinelValue;

        public bool IsValid => !IsEmpty;

        public SpatialPartitioningCell(T key, uint polygonID, uint partitionID, uint workUnitID)
        {
            Key = key;
            PolygonID = polygonID;
            PartitionID = partitionID;
            WorkUnitID = workUnitID;
        }

        public bool Equals(SpatialPartitioningCell<T> other)
        {
            return Key.Equals(other.Key) &&
            PolygonID == other.PolygonID &&
            PartitionID == other.PartitionID &&
            WorkUnitID == other.WorkUnitID;
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a cell of this type, including null, compares unequal.
            if (obj is SpatialPartitioningCell<T> compressed)
                return Equals(compressed);

            return false;
        }

        /// <summary>
        /// Hashes the same four fields that Equals compares, so equal cells hash alike when used as
        /// dictionary keys.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(Key, PolygonID ,PartitionID, WorkUnitID);
        }

        public static bool operator ==(SpatialPartitioningCell<T> left, SpatialPartitioningCell<T> right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(SpatialPartitioningCell<T> left, SpatialPartitioningCell<T> right)
        {
            return !left.Equals(right);
        }

        public override string ToString()
        {
            return $"{Key}-PolygonID: {PolygonID} PartitionID: {PartitionID} WorkUnitID: {WorkUnitID}";
        }
    }
}

/*
 * Pairs a zone ID and a watershed ID into one value that is compared and hashed by the two
 * underlying uint values. The all-zero pair is the empty value and the all-max pair is the
 * sentinel. IsEmpty and IsSentinel both test by value equality against those pairs. A cell is
 * valid only when its zone value is nonzero.
 */
using JalmeDor.Core.GIS.Contracts;
using System;
using JalmeDor.Core.GIS.Models.Identifiers;

namespace JalmeDor.Core.GIS.Models.QualeVexshed
{
    /// <summary>
    /// Operators for QualeVexshedCell are undefined. Use Equals for operations.
    /// </summary>
    public struct QualeVexshedCell : IBoundedSentinelValue<QualeVexshedCell>, IEquatable<QualeVexshedCell>
    {
        public ZoneID ZoneID { get; set; }
        public WatershedID WatershedID { get; set; }

        public QualeVexshedCell(uint zoneID, uint watershedID)
        {
            ZoneID = new ZoneID(zoneID);
            WatershedID = new WatershedID(watershedID);
        }

        public QualeVexshedCell(ZoneID zoneID, WatershedID watershedID)
        {
            ZoneID = zoneID;
            WatershedID = watershedID;
        }

        public bool Equals(QualeVexshedCell other)
        {
            return (ZoneID.Value == other.ZoneID.Value && WatershedID.Value == other.WatershedID.Value);
        }

        public override bool Equals(object? obj)
        {
            if(obj is QualeVexshedCell cell)
            {
                return Equals(cell);
            }
            return false;
        }

        public override int GetHashCode()
        {
            // The hash combines the same two values that Equals compares, so equal cells always
            // produce equal hashes.
            return HashCode.Combine(ZoneID.Value, WatershedID.Value);
        }

        public static bool operator ==(QualeVexshedCell left, QualeVexshedCell right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(QualeVexshedCell left, QualeVexshedCell right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            return $"Region({ZoneID.Value},{WatershedID.Value})";
        }

        public bool IsValid
        {
            get
            {
                // Only the zone decides validity: (0,5) is invalid, while (3,0) is valid.
                return ZoneID.Value != 0;
            }
        }

        public static QualeVexshedCell MinValue
        {
            get
            {
                return new QualeVexshedCell(new ZoneID(0), new WatershedID(0));
            }
        }

        public static QualeVexshedCell MaxValue
        {
            get
            {
                return new QualeVexshedCell(new ZoneID(uint.MaxValue), new WatershedID(uint.MaxValue));
            }
        }

        /// <summary>
        /// Empty is the (0,0) pair. Any cell with both values zero reports IsEmpty and is also
        /// invalid.
        /// </summary>
        public static QualeVexshedCell Empty => MinValue;

        /// <summary>
        /// The sentinel is (uint.MaxValue, uint.MaxValue). It still has a nonzero zone, so IsValid
        /// is true for it.
        /// </summary>
        public static QualeVexshedCell SentinelValue => MaxValue;

        public bool IsEmpty => Equals(Empty);

        public bool IsSentinel => Equals(SentinelValue);

        /// <summary>
        /// The zone is ignored here: (1,7) and (2,7) are compatible, though they are not equal.
        /// </summary>
        public bool IsCompatibleWith(QualeVexshedCell other)
        {
            return WatershedID.Value == other.WatershedID.Value;
        }
    }
}

/*
 * Combines a zone, a watershed and a landform id, plus a soil polygon label, into one cell value.
 * Equality, hashing and the empty and sentinel checks look at the three ids only. All three ids at
 * 0 make the empty cell, and all three at uint.MaxValue make the sentinel.
 */
using JalmeDor.Core.GIS.Contracts;
using JalmeDor.Core.GIS.Models.Identifiers;

namespace JalmeDor.Core.GIS.Models.Polygrids
{
    /// <summary>
    /// One polygrid cell: its SWAT zone, watershed and landform (the red, green and blue of a
    /// polygrid colour). Equality compares the three ids only.
    /// </summary>
    public struct PolygridCell : IBoundedSentinelValue<PolygridCell>
    {
        public ZoneID ZoneID { get; set; }
        public WatershedID WatershedID { get; set; }
        public LandFormID LandFormID { get; set; }
        /// <summary>
        /// Left out of Equals and GetHashCode, so two cells with the same ids but different soil
        /// polygons are equal and fall in one hash bucket.
        /// </summary>
        public string SoilPolygonID { get; set; }

        public PolygridCell(uint zoneID, uint watershedID, uint landFormID)
            : this(new ZoneID(zoneID), new WatershedID(watershedID), new LandFormID(landFormID))
        {
        }

        public PolygridCell(ZoneID zoneID, WatershedID watershedID, LandFormID landFormID)
        {
            ZoneID = zoneID;
            WatershedID = watershedID;
            LandFormID = landFormID;
            // Both constructors set this to an empty string, but default(PolygridCell) leaves it
            // null while still counting as Empty.
            SoilPolygonID = string.Empty;
        }

        public static PolygridCell MinValue => new(0, 0, 0);
        public static PolygridCell MaxValue => new(uint.MaxValue, uint.MaxValue, uint.MaxValue);
        public static PolygridCell Empty => MinValue;
        public static PolygridCell SentinelValue => MaxValue;

        /// <summary>
        /// Empty only when all three ids are 0, so (0,0,4) is not empty. IsValid is also true for
        /// the sentinel.
        /// </summary>
        public bool IsEmpty => Equals(Empty);
        public bool IsValid => !IsEmpty;
        public bool IsSentinel => Equals(SentinelValue);

        public bool Equals(PolygridCell other)
        {
            return ZoneID == other.ZoneID && WatershedID == other.WatershedID && LandFormID == other.LandFormID;
        }

        public override bool Equals(object obj) => obj is PolygridCell cell && Equals(cell);

        public override int GetHashCode() => HashCode.Combine(ZoneID.Value, WatershedID.Value, LandFormID.Value);

        public static bool operator ==(PolygridCell left, PolygridCell right) => left.Equals(right);

        public static bool operator !=(PolygridCell left, PolygridCell right) => !left.Equals(right);

        /// <summary>
        /// Zone 2, watershed 5 and landform 9 print as Polygrid(2,5,9); the soil polygon is not
        /// shown.
        /// </summary>
        public override string ToString() => $"Polygrid({ZoneID.Value},{WatershedID.Value},{LandFormID.Value})";
    }
}

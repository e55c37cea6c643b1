/*
 * Pairs a watershed id and a landform id into one cell value that is compared field by field. The
 * cell (0,0) is the empty value and (uint.MaxValue, uint.MaxValue) the sentinel.
 */
using JalmeDor.Core.GIS.Contracts;
using JalmeDor.Core.GIS.Models.Identifiers;

namespace JalmeDor.Core.GIS.Models.Hydrogrids
{
    /// <summary>
    /// One hydrogrid cell: its watershed and landform.
    /// </summary>
    public struct HydrogridCell : IBoundedSentinelValue<HydrogridCell>
    {
        public WatershedID WatershedID { get; set; }
        public LandFormID LandFormID { get; set; }

        public HydrogridCell(uint watershedID, uint landFormID)
        {
            WatershedID = new WatershedID(watershedID);
            LandFormID = new LandFormID(landFormID);
        }

        public static HydrogridCell MinValue => new(0, 0);
        public static HydrogridCell MaxValue => new(uint.MaxValue, uint.MaxValue);
        public static HydrogridCell Empty => MinValue;
        public static HydrogridCell SentinelValue => MaxValue;

        /// <summary>
        /// Empty only when both ids are 0, so (0,5) is not empty. IsValid is also true for the
        /// sentinel.
        /// </summary>
        public bool IsEmpty => Equals(Empty);
        public bool IsValid => !IsEmpty;
        public bool IsSentinel => Equals(SentinelValue);

        /// <summary>
        /// Uses the ids' record-struct equality; GetHashCode combines the same two raw values, so
        /// equal cells hash alike.
        /// </summary>
        public bool Equals(HydrogridCell other) => WatershedID == other.WatershedID && LandFormID == other.LandFormID;

        public override bool Equals(object obj) => obj is HydrogridCell cell && Equals(cell);

        public override int GetHashCode() => HashCode.Combine(WatershedID.Value, LandFormID.Value);

        public static bool operator ==(HydrogridCell left, HydrogridCell right) => left.Equals(right);

        public static bool operator !=(HydrogridCell left, HydrogridCell right) => !left.Equals(right);

        /// <summary>
        /// A cell with watershed 3 and landform 7 prints as Hydrogrid(3,7).
        /// </summary>
        public override string ToString() => $"Hydrogrid({WatershedID.Value},{LandFormID.Value})";
    }
}

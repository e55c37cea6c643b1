/*
 * Integer version of the growing bounds: it tracks the lowest and highest int seen, and two bounds
 * are equal when both ends match.
 */
namespace CropRecordsPCL
{
    public class CRBoundsInt
    {
        public int Max { get; set; } = int.MinValue;
        public int Min { get; set; } = int.MaxValue;
        public void AddInt(int value)
        {
            if (value > Max) { Max = value; }
            if (value < Min) { Min = value; }
        }

        public void AddBounds(CRBoundsInt bounds)
        {
            if (bounds.Max > Max) { Max = bounds.Max; }
            if (bounds.Min < Min) { Min = bounds.Min; }
        }

        /// <summary>
        /// Integer division truncates toward zero, so Min 3 and Max 8 give center 5, size 5 and
        /// half size 2.
        /// </summary>
        public int GetCenter()
        {
            return (Min + Max) / 2;
        }
        public int GetSize()
        {
            return (Max - Min);
        }
        public int GetHalfSize()
        {
            return (Max - Min) / 2;
        }
        public override bool Equals(object? obj)
        {
            return obj is CRBoundsInt point &&
                   Max == point.Max &&
                   Min == point.Min;
        }

        /// <summary>
        /// Folds Max and then Min into a seed by multiply-and-add, so equal bounds hash alike, as
        /// Equals requires.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 2105617304;
            hashCode = hashCode * -1521134295 + Max.GetHashCode();
            hashCode = hashCode * -1521134295 + Min.GetHashCode();
            return hashCode;
        }
    }
}

/*
 * Tracks the integer bounding box of System.Drawing points and grows it for each point or other
 * box added. Boxes compare by value. Both corners start at the opposite int extremes, so the first
 * point sets them.
 */
using System.Drawing;

namespace CropRecordsPCL
{
    public class CRBoundsPoint
    {
        private Point max;
        private Point min;

        public CRBoundsPoint()
        {
            max.Y = int.MinValue;
            min.Y = int.MaxValue;
            max.X = int.MinValue;
            min.X = int.MaxValue;
        }

        public Point Max { get => max; set => max = value; }
        public Point Min { get => min; set => min = value; }

        /// <summary>
        /// Writes go to the max and min fields, not the properties, because Point is a struct and
        /// the getters return copies, so changing a returned copy would leave the box unchanged.
        /// </summary>
        public void AddPoint(Point point)
        {
            if (point.Y > Max.Y) { max.Y = point.Y; }
            if (point.Y < Min.Y) { min.Y = point.Y; }
            if (point.X > Max.X) { max.X = point.X; }
            if (point.X < Min.X) { min.X = point.X; }
        }

        public void AddBounds(CRBoundsPoint bounds)
        {
            if (bounds.Max.Y > Max.Y) { max.Y = bounds.Max.Y; }
            if (bounds.Min.Y < Min.Y) { min.Y = bounds.Min.Y; }
            if (bounds.Max.X > Max.X) { max.X = bounds.Max.X; }
            if (bounds.Min.X < Min.X) { min.X = bounds.Min.X; }
        }

        /// <summary>
        /// Integer division, so Min (0,0) and Max (5,3) give center (2,1), size (5,3) and half size
        /// (2,1).
        /// </summary>
        public Point GetCenter()
        {
            return new Point((Min.X + Max.X) / 2, (Min.Y + Max.Y) / 2);
        }
        public Point GetSize()
        {
            return new Point(Max.X - Min.X, Max.Y - Min.Y);
        }
        public Point GetHalfSize()
        {
            return new Point((Max.X - Min.X) / 2, (Max.Y - Min.Y) / 2);
        }
        public override bool Equals(object? obj)
        {
            return obj is CRBoundsPoint point &&
                   EqualityComparer<Point>.Default.Equals(max, point.max) &&
                   EqualityComparer<Point>.Default.Equals(min, point.min);
        }

        public override int GetHashCode()
        {
            int hashCode = -329649832;
            hashCode = hashCode * -1521134295 + max.GetHashCode();
            hashCode = hashCode * -1521134295 + min.GetHashCode();
            return hashCode;
        }
    }
}

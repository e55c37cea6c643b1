/*
 * Holds an immutable 2D point with exact coordinate equality and simple geometry, and a shape made
 * of a vertex array and integer pairs as edges.
 */
using System;

namespace CropRecordsPCL.GIS
{
    public struct ASCPoint : IEquatable<ASCPoint>
    {
        public bool Equals(ASCPoint other)
        {
            // Both doubles are compared exactly, so points that differ only by rounding are
            // unequal; GetHashCode uses the same two fields, so equal points hash alike.
            return X.Equals(other.X) && Y.Equals(other.Y);
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            return obj is ASCPoint && Equals((ASCPoint)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplying X's hash by 397 before the XOR keeps (a, b) and (b, a) from always
                // colliding.
                return (X.GetHashCode() * 397) ^ Y.GetHashCode();
            }
        }

        public static bool operator ==(ASCPoint left, ASCPoint right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(ASCPoint left, ASCPoint right)
        {
            return !left.Equals(right);
        }

        public double X { get; }

        public double Y { get; }

        public ASCPoint(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        public override string ToString()
        {
            return $"X={X}; Y={Y}";
        }

        public double DistanceTo(ASCPoint p)
        {
            return Math.Sqrt((X - p.X) * (X - p.X) + (Y - p.Y) * (Y - p.Y));
        }

        public ASCPoint CenterTo(ASCPoint p)
        {
            return new ASCPoint((X + p.X) / 2.0, (Y + p.Y) / 2.0);
        }

        /// <summary>
        /// Returns the unit direction from this point towards p: from (0,0) to (3,4) the distance
        /// is 5, giving (0.6, 0.8).
        /// </summary>
        public ASCPoint VectorTo(ASCPoint p)
        {
            double distance = DistanceTo(p);
            return new ASCPoint((p.X - X) / distance, (p.Y - Y) / distance);
        }
    }

    public class ASCShape
    {
        /// <summary>
        /// Both arrays are kept by reference, so later changes the caller makes to them show
        /// through this shape.
        /// </summary>
        public ASCShape(ASCPoint[] vertices, Tuple<int, int>[] edges)
        {
            Vertices = vertices;

            Edges = edges;
        }

        public ASCPoint[] Vertices { get; }

        public Tuple<int, int>[] Edges { get; }
    }
}

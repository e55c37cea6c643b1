/*
 * A mutable vector of three doubles with arithmetic operators, dot and cross products,
 * normalisation and distance helpers. Equality is tolerant: == and != compare the summed component
 * difference with Epsilon, while Equals tests each component on its own, so the two can disagree.
 */
using System;
using CropRecordsPCL.TD;

namespace CropRecordsPCL
{
    public struct SRVectorD3
    {
        public SRVectorD3(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static SRVectorD3 operator +(SRVectorD3 a, SRVectorD3 b)
        {
            return new SRVectorD3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }


        public static SRVectorD3 operator -(SRVectorD3 a, SRVectorD3 b)
        {
            return new SRVectorD3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }


        public static SRVectorD3 operator -(SRVectorD3 a)
        {
            return new SRVectorD3(-a.X, -a.Y, -a.Z);
        }


        public static SRVectorD3 operator *(SRVectorD3 a, double d)
        {
            return new SRVectorD3(a.X * d, a.Y * d, a.Z * d);
        }


        public static SRVectorD3 operator *(double d, SRVectorD3 a)
        {
            return new SRVectorD3(a.X * d, a.Y * d, a.Z * d);
        }


        public static SRVectorD3 operator /(SRVectorD3 a, double d)
        {
            return new SRVectorD3(a.X / d, a.Y / d, a.Z / d);
        }


        /// <summary>
        /// Tolerance shared by both equality forms. Example: if each component differs by
        /// 0.0000006, Equals is true, since every difference is under Epsilon, but == is false,
        /// since the sum 0.0000018 is not.
        /// </summary>
        public const double Epsilon = 0.000001;

        public static bool operator !=(SRVectorD3 lhs, SRVectorD3 rhs)
        {
            return lhs.ManhattanDistanceTo(rhs) >= Epsilon;
        }


        public static bool operator ==(SRVectorD3 lhs, SRVectorD3 rhs)
        {
            return lhs.ManhattanDistanceTo(rhs) < Epsilon;
        }

        /// <summary>
        /// Sum of the absolute component differences; for (1, 2, 3) and (2, 0, 3) it is 1 + 2 + 0 =
        /// 3.
        /// </summary>
        public double ManhattanDistanceTo(SRVectorD3 a)
        {
            return Math.Abs(X - a.X) + Math.Abs(Y - a.Y) + Math.Abs(Z - a.Z);
        }

        public static double SquareMagnitude(SRVectorD3 a)
        {
            return a.X * a.X + a.Y * a.Y + a.Z * a.Z;
        }

        public static double Dot(SRVectorD3 v1, SRVectorD3 v2)
        {
            return v1.X * v2.X + v1.Y * v2.Y + v1.Z * v2.Z;
        }


        /// <summary>
        /// Standard cross product: (1, 0, 0) and (0, 1, 0) give (0, 0, 1).
        /// </summary>
        public static SRVectorD3 Cross(SRVectorD3 v1, SRVectorD3 v2)
        {
            return new SRVectorD3(v1.Y * v2.Z - v1.Z * v2.Y, v1.Z * v2.X - v1.X * v2.Z, v1.X * v2.Y - v1.Y * v2.X);
        }


        /// <summary>
        /// Divides each component by the Euclidean length; a zero vector gives NaN components,
        /// because 0 / 0 is NaN for doubles.
        /// </summary>
        public static SRVectorD3 Normalize(SRVectorD3 v)
        {
            var m = Math.Sqrt(v.X * v.X + v.Y * v.Y + v.Z * v.Z);
            return new SRVectorD3(v.X / m, v.Y / m, v.Z / m);
        }


        public override bool Equals(object obj)
        {
            return obj is SRVectorD3 v && Math.Abs(X - v.X) < Epsilon && Math.Abs(Y - v.Y) < Epsilon &&
                   Math.Abs(Z - v.Z) < Epsilon;
        }


        /// <summary>
        /// Combines the exact hashes of X, Y and Z in that order.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = -307843816;
            hashCode = hashCode * -1521134295 + X.GetHashCode();
            hashCode = hashCode * -1521134295 + Y.GetHashCode();
            hashCode = hashCode * -1521134295 + Z.GetHashCode();
            return hashCode;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }


        public override string ToString()
        {
            return $"({X}, {Y}, {Z})";
        }


        /// <summary>
        /// Squared Euclidean distance with no square root taken; from (0, 0, 0) to (1, 2, 2) it is
        /// 9.
        /// </summary>
        public double DistanceToSquared(SRVectorD3 b)
        {
            var dx = X - b.X;
            var dy = Y - b.Y;
            var dz = Z - b.Z;
            return dx * dx + dy * dy + dz * dz;
        }

        /// <summary>
        /// Copies the X, Y and Z of an SRVector3 into a new value of this type.
        /// </summary>
        public static SRVectorD3 ToCRPoint3D(SRVector3 v)
        {
            return new SRVectorD3(v.X, v.Y, v.Z);
        }
    }
}

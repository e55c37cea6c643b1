/*
 * A small mutable float 2D vector value type with component-wise arithmetic, exact equality,
 * length, normalizing and dot product.
 */
using System;

namespace CropRecordsPCL.TD
{
    public struct SRVector2
    {
        public float X;
        public float Y;

        public SRVector2(float x, float y)
        {
            this.X = x;
            this.Y = y;
        }

        public static SRVector2 operator +(SRVector2 a, SRVector2 b)
        {
            return new SRVector2(a.X + b.X, a.Y + b.Y);
        }

        public static SRVector2 operator -(SRVector2 a, SRVector2 b)
        {
            return new SRVector2(a.X - b.X, a.Y - b.Y);
        }

        public static SRVector2 operator *(SRVector2 v, float scalar)
        {
            return new SRVector2(v.X * scalar, v.Y * scalar);
        }

        public static SRVector2 operator *(float scalar, SRVector2 v)
        {
            return v * scalar;
        }

        /// <summary>
        /// Division by 0 follows float rules and yields infinities or NaN.
        /// </summary>
        public static SRVector2 operator /(SRVector2 v, float scalar)
        {
            return new SRVector2(v.X / scalar, v.Y / scalar);
        }

        /// <summary>
        /// Equality compares components exactly, so values that differ only by rounding are
        /// unequal, and a NaN component never compares equal.
        /// </summary>
        public static bool operator ==(SRVector2 a, SRVector2 b)
        {
            return a.X == b.X && a.Y == b.Y;
        }

        public static bool operator !=(SRVector2 a, SRVector2 b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            if (obj is SRVector2 other)
            {
                return this.X == other.X && this.Y == other.Y;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // XOR of the component hashes. Swapped vectors such as (1, 2) and (2, 1) share a hash,
            // which is allowed because equality decides.
            return X.GetHashCode() ^ Y.GetHashCode();
        }

        public float Magnitude()
        {
            return (float)Math.Sqrt(X * X + Y * Y);
        }

        public SRVector2 Normalize()
        {
            float magnitude = Magnitude();
            // A zero-length vector returns (0, 0) instead of dividing by zero; otherwise (3, 4)
            // becomes (0.6, 0.8).
            return magnitude > 0 ? this / magnitude : new SRVector2(0, 0);
        }

        public float Dot(SRVector2 other)
        {
            return X * other.X + Y * other.Y;
        }

        public override string ToString()
        {
            return $"({X}, {Y})";
        }
    }
}

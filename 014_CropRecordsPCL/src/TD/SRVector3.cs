using System;

namespace CropRecordsPCL.TD
{
    /// <summary>
    /// Component-wise float 3D vector used for the terrain geometry (X east, Y up, Z north).
    /// </summary>
    public struct SRVector3
    {
        public float X;
        public float Y;
        public float Z;

        public SRVector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public SRVector3(SRVector3 v) : this(v.X, v.Y, v.Z)
        {
        }

        public static SRVector3 operator +(SRVector3 a, SRVector3 b)
        {
            return new SRVector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static SRVector3 operator -(SRVector3 a, SRVector3 b)
        {
            return new SRVector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static SRVector3 operator *(SRVector3 v, float scalar)
        {
            return new SRVector3(v.X * scalar, v.Y * scalar, v.Z * scalar);
        }

        /// <summary>
        /// Scales this vector to unit length in place; a zero vector stays zero.
        /// </summary>
        public void Normalize()
        {
            this = Normalize(this);
        }

        public static SRVector3 Normalize(SRVector3 v)
        {
            float length = (float)Math.Sqrt(v.X * v.X + v.Y * v.Y + v.Z * v.Z);
            return length > 0 ? v * (1f / length) : new SRVector3(0, 0, 0);
        }

        public static SRVector3 Cross(SRVector3 a, SRVector3 b)
        {
            return new SRVector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }
    }

    /// <summary>
    /// Axis-aligned box given by its lowest and highest corners.
    /// </summary>
    public class SRBoundingBox
    {
        public SRVector3 Min;
        public SRVector3 Max;

        public SRBoundingBox(SRVector3 min, SRVector3 max)
        {
            Min = min;
            Max = max;
        }
    }
}

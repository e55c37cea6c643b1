/*
 * A mutable 2D vector of doubles with arithmetic operators, comparison within a tolerance, and a
 * helper that draws a filled dot on a SkiaSharp canvas.
 */
using SkiaSharp;

namespace CropRecordsPCL
{
    public struct SRVectorD2
    {
        private const double Epsilon = 1e-06;
        public SRVectorD2(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }

        public static SRVectorD2 operator +(SRVectorD2 a, SRVectorD2 b) => new SRVectorD2(a.X + b.X, a.Y + b.Y);
        public static SRVectorD2 operator -(SRVectorD2 a, SRVectorD2 b) => new SRVectorD2(a.X - b.X, a.Y - b.Y);

        public static SRVectorD2 operator -(SRVectorD2 a) => new SRVectorD2(-a.X, -a.Y);

        public static SRVectorD2 operator *(SRVectorD2 a, double d) => new SRVectorD2(a.X * d, a.Y * d);
        public static SRVectorD2 operator *(double d, SRVectorD2 a) => new SRVectorD2(a.X * d, a.Y * d);
        public static SRVectorD2 operator /(SRVectorD2 a, double d) => new SRVectorD2(a.X / d, a.Y / d);
        /// <summary>
        /// == and != sum both axis differences and compare the total against 1e-6, while Equals
        /// checks each axis on its own. So differences of 0.6e-6 on both axes make Equals true but
        /// == false.
        /// </summary>
        public static bool operator !=(SRVectorD2 lhs, SRVectorD2 rhs) => lhs.ManhattanDistanceTo(rhs) >= Epsilon;
        public static bool operator ==(SRVectorD2 lhs, SRVectorD2 rhs) => lhs.ManhattanDistanceTo(rhs) < Epsilon;

        /// <summary>
        /// Sum of the absolute axis differences, e.g. (0,0) to (3,-4) gives 7.
        /// </summary>
        public double ManhattanDistanceTo(SRVectorD2 a) => Math.Abs(X - a.X) + Math.Abs(Y - a.Y);

        /// <summary>
        /// Squared length without the square root, e.g. (3, 4) gives 25.
        /// </summary>
        public static double SquareMagnitude(SRVectorD2 a) => a.X * a.X + a.Y * a.Y;

        public override bool Equals(object? obj)
        {
            return obj is SRVectorD2 d && Math.Abs(X - d.X) < Epsilon && Math.Abs(Y - d.Y) < Epsilon;
        }

        public override int GetHashCode()
        {
            int hashCode = -307843816;
            hashCode = hashCode * -1521134295 + X.GetHashCode();
            hashCode = hashCode * -1521134295 + Y.GetHashCode();
            return hashCode;
        }

        public static void DrawPoint(double x, double y, SKCanvas canvas, SRVectorD2 scaledPointSize, SKColor color, bool isAntiAlias)
        {
            using (SKPaint paint = new SKPaint())
            {
                paint.IsAntialias = isAntiAlias;
                paint.Color = color;
                paint.StrokeCap = SKStrokeCap.Round;
                paint.Style = SKPaintStyle.Fill;

                // x and y are the center, and scaledPointSize gives the horizontal and vertical
                // radii, so the oval spans twice those sizes.
                canvas.DrawOval((float)x, (float)y, (float)scaledPointSize.X, (float)scaledPointSize.Y, paint);
            }
        }
    }
}

/*
 * Tracks an axis-aligned bounding box of double points that only grows as points or other boxes
 * are added, and derives center and extents from it. Each minimum starts at double.MaxValue and
 * each maximum at double.MinValue, so the first point added sets all four.
 */
namespace CropRecordsPCL
{
    public class CRBounds
    {
        public double MaxY { get; set; } = double.MinValue;
        public double MinY { get; set; } = double.MaxValue;
        public double MaxX { get; set; } = double.MinValue;
        public double MinX { get; set; } = double.MaxValue;

        public SRVectorD2 Min { get { return new SRVectorD2(MinX, MinY); } }
        public SRVectorD2 Max { get { return new SRVectorD2(MaxX, MaxY); } }

        public void AddPoint(SRVectorD2 point)
        {
            if (point.Y > MaxY) { MaxY = point.Y; }
            if (point.Y < MinY) { MinY = point.Y; }
            if (point.X > MaxX) { MaxX = point.X; }
            if (point.X < MinX) { MinX = point.X; }
        }

        public void AddBounds(CRBounds bounds)
        {
            if (bounds.MaxY > MaxY) { MaxY = bounds.MaxY; }
            if (bounds.MinY < MinY) { MinY = bounds.MinY; }
            if (bounds.MaxX > MaxX) { MaxX = bounds.MaxX; }
            if (bounds.MinX < MinX) { MinX = bounds.MinX; }
        }

        public SRVectorD2 GetCenter()
        {
            return new SRVectorD2((MinX + MaxX) / 2, (MinY + MaxY) / 2);
        }
        public SRVectorD2 GetSize()
        {
            return new SRVectorD2(MaxX - MinX, MaxY - MinY);
        }
        /// <summary>
        /// Halves after subtracting, e.g. X running from 2 to 10 gives size 8 and half size 4.
        /// </summary>
        public SRVectorD2 GetHalfSize()
        {
            return new SRVectorD2((MaxX - MinX) / 2, (MaxY - MinY) / 2);
        }

    }
}

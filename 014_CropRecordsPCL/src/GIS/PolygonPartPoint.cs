/*
 * A mutable X/Y coordinate pair used as one vertex of a polygon part.
 */
namespace CropRecordsPCL.GIS
{
    public class PolygonPartPoint
    {
        public double X { get; set; }
        public double Y { get; set; }
        public PolygonPartPoint() { }
        public PolygonPartPoint(double X, double Y)
        {
            this.X = X;
            this.Y = Y;
        }
    }
}

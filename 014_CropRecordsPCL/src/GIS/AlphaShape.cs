namespace CropRecordsPCL.GIS
{
    /// <summary>
    /// An edge between two points. Both endpoints are settable and start as null.
    /// </summary>
    public class AlphaShapeEdge
    {
        public AlphaShapePointF A { get; set; }        
        public AlphaShapePointF B { get; set; }        
    }
    public class AlphaShapePointF
    {
        public double X;
        public double Y;

        public AlphaShapePointF(double x1, double y1)
        {
            this.X = x1;
            this.Y = y1;
        }
    }
}

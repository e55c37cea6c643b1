using OneOf.Types;


namespace CropRecordsPCL.GIS
{
    /// <summary>
    /// Small class to store a point in three dimensional space.
    /// </summary>
    public class CRPointD3
    {
        /// <summary>
        /// A new point starts at the origin.
        /// </summary>
        public CRPointD3()
        {
            X = 0;
            Y = 0;
            Z = 0;
        }

        public CRPointD3(double X, double Y, double Z)
        {
            this.X = X;
            this.Y = Y;
            this.Z = Z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }
}

/*
 * Mutable X/Y pair, used here for both projected meters and image pixel positions.
 */
namespace CropRecordsPCL.GIS
{
    public class CRPointD2
    {
        public CRPointD2(double x, double y)
        {
            X = x;
            Y = y;
        }
        public double X { get; set; }
        public double Y { get; set; }
    }
}

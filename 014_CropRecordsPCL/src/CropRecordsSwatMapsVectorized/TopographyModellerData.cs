using System.Collections.Generic;

namespace CropRecordsSwatMapsVectorized
{
    /// <summary>
    /// The cells of a topography modeller run, row by row from the top, with the grid's size and the
    /// range of their coordinates and elevations.
    /// </summary>
    public class TopographyModellerData
    {
        public int xCols;
        public int yRows;
        public double Xlo;
        public double Xhi;
        public double Ylo;
        public double Yhi;
        public double Zlo;
        public double Zhi;
        public List<TopographyModellerPoint> points = new List<TopographyModellerPoint>();
    }
}

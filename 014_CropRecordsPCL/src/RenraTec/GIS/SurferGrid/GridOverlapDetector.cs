/*
 * Tests whether the bounding boxes of two grids intersect; the bounds are inclusive, so a grid
 * ending at X 500 and another starting at X 500 count as overlapping.
 */
using RenraTec.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid;

namespace RenraTec.GIS.SurferGrid
{
    public static class GridOverlapDetector
    {
        public static bool OverlapsWith(this Grid g1, Grid g2)
        {

            var g1Xlo = g1.Xlo;
            var g1Xhi = g1.Xhi;
            var g1Ylo = g1.Ylo;
            var g1Yhi = g1.Yhi;

            var g2Xlo = g2.Xlo;
            var g2Xhi = g2.Xhi;
            var g2Ylo = g2.Ylo;
            var g2Yhi = g2.Yhi;

            //is there any overlap at all?
            return g2Xhi >= g1Xlo && g2Xlo <= g1Xhi && g2Yhi >= g1Ylo && g2Ylo <= g1Yhi;

        }
    }
}

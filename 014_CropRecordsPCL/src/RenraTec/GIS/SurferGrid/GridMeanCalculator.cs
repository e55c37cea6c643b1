/*
 * Averages the values of all points that do not exactly equal NullValueFloat, and returns 0 when
 * there are none.
 */
using RenraTec.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid;

namespace RenraTec.GIS.SurferGrid
{
    public static class GridMeanCalculator
    {
        public static double GridMean(this Grid grid)
        {
            int sumSoFarForAverage = 0;
            double valueSoFarForLandscape = 0;
            foreach (GridPoint p in grid.Points)
            {
                // This is an exact comparison, so NaN and NullValueDouble cells are counted here,
                // unlike in IsNullValueForThisGrid.
                if (p.Value != grid.NullValueFloat)
                {
                    sumSoFarForAverage++;
                    valueSoFarForLandscape += p.Value;
                }
            }
            if (sumSoFarForAverage == 0)
                return 0;
            return valueSoFarForLandscape / sumSoFarForAverage;
        }
    }
}

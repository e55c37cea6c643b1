/*
 * Returns the largest non-null value of a grid, testing each point with the grid's null rules; a
 * grid with no points or only null values yields double.MinValue, which marks it as empty.
 */
using RenraTec.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid;

namespace RenraTec.GIS.SurferGrid
{
    public static class GridMaxValueFinder
    {
        public static double IsGridCompletelyEmptyIfItIsNotThenWhatIsMaxValue(this Grid g)
        {
            double maxValue = double.MinValue;
            foreach (GridPoint p in g.Points)
            {
                if (!g.IsNullValueForThisGrid(p.Value))
                {
                    if (p.Value > maxValue)
                    {
                        maxValue = p.Value;
                    }
                }
            }
            return maxValue;
        }
    }
}

using CropRecordsPCL.Helper;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridReranger
    {
        //For better statistics, it's best to have statistics based on the lowest range possible to dampen the potential statistical skewing
        //We are going to attempt a method similar to the simple ranging method, except that the simple ranging method keeps the range 
        //as whole number, this new method will not.  Once we have the range values needed, this algorithm will range the grid such that both
        //'sides' of the range together will contain the defined upper and lower ranges.  
        public static Grid CloneAndRerangeGridToHaveThisRangeEitherSideOfDefinedMidpointOfGrid(this Grid g, bool enabled, double singleSidedRangeValue, double definedMidpointOfGrid)
        {
            // This updates the caller's grid as well, so the clone starts with fresh low and high
            // values.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(g);
            Grid grid = GridCloner.Clone(g);
            if (enabled)
            {

                // The wider side sets the scale. For example, with low 2, high 10 and midpoint 4,
                // the sides are 2 and 6, so a range of 3 gives a scale of 0.5, and 10 becomes 7.
                double lowerRange = definedMidpointOfGrid - grid.ValueLow;
                double upperRange = grid.ValueHigh - definedMidpointOfGrid;

                double fitRange;
                if (lowerRange > upperRange)
                {
                    fitRange = lowerRange;
                }
                else
                {
                    fitRange = upperRange;
                }

                // If both sides are 0, the scale is infinite or NaN. Null values are not excluded
                // when ValueLow and ValueHigh are found.
                double scale = singleSidedRangeValue / fitRange;

                foreach (GridPoint p in grid.Points)
                {
                    if (p.Value != g.NullValueFloat)
                    {
                        if (p.Value > definedMidpointOfGrid)
                        {
                            p.Value = ((p.Value - definedMidpointOfGrid) * scale) + definedMidpointOfGrid;
                        }
                        else
                        {
                            // Values at or below the midpoint are pulled toward it by the same
                            // scale, so the midpoint stays fixed.
                            p.Value = definedMidpointOfGrid - ((definedMidpointOfGrid - p.Value) * scale);
                        }
                    }
                }

                GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);
            }
            return grid;
        }


    }
}

/*
 * Rescales the non-null values of a point grid, either by one factor that brings the largest value
 * to a chosen maximum, or by a linear map of the current low-to-high range onto a chosen range,
 * optionally rounded to whole numbers.
 */
using CropRecordsPCL.Helper;
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridScaler
    {
        //all non-null grid values are divided so that the highest value in the grid becomes the supplied max value
        public static Grid CloneAndMakeMaxGridValueByMultiplyingAllValuesInGrid(this Grid g, bool enabled, double maxValue)
        {
            Grid grid = GridCloner.Clone(g);
            if (enabled)    //if disabled just clone
            {
                double maxGridValue = double.MinValue;
                foreach (GridPoint p in grid.Points)
                {
                    if (p.Value != grid.NullValueFloat)
                    {
                        if (p.Value > maxGridValue)
                        {
                            maxGridValue = p.Value;
                        }
                    }
                }

                double multiplier = 0;
                // Values are divided by max/maxValue, which is the same as multiplying by
                // maxValue/max: with a largest value of 50 and a maxValue of 100 the multiplier is
                // 0.5, so a 20 becomes 40.
                multiplier = maxGridValue / maxValue;
                // Each point is changed on its own, so the parallel loop has no dependency between
                // points.
                Parallel.ForEach(grid.Points, p2 =>
                 {
                     if (p2.Value != grid.NullValueFloat)
                     {
                         p2.Value = p2.Value / multiplier;
                     }
                 });

                GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);
            }
            return grid;
        }

        public static void ScaleGrid(this Grid grid, double lowerValue, double upperValue)
        {
            // Works in place on the given grid; the low and high values are refreshed first so the
            // map uses the current range.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

            if (upperValue <= lowerValue)
            {
                throw new Exception("ScaleGrid: Upper Value is not more than lowerValue.");
            }

            double existingRange = grid.ValueHigh - grid.ValueLow;
            double chosenRange = upperValue - lowerValue;

            foreach (GridPoint p in grid.Points)
            {
                if (p.Value != grid.NullValueFloat)
                {
                    var relativeValue = (p.Value - grid.ValueLow) / existingRange;
                    // Example: with low 10, high 30 and a target of 0 to 100, a value of 20 has a
                    // relative position of 0.5 and becomes 50.
                    p.Value = relativeValue * chosenRange + lowerValue;
                }
            }
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);
        }

        //used for classifying grid with <= 5 classifications
        public static void IntegerScaleGrid(this Grid grid, double lowerValue, double upperValue)
        {
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

            if (upperValue <= lowerValue)
            {
                throw new Exception("ScaleGrid: Upper Value is not more than lowerValue.");
            }

            double existingRange = grid.ValueHigh - grid.ValueLow;
            double chosenRange = upperValue - lowerValue;

            foreach (GridPoint p in grid.Points)
            {
                if (p.Value != grid.NullValueFloat)
                {
                    var relativeValue = (p.Value - grid.ValueLow) / existingRange;
                    // Math.Round with no mode rounds halves to even: mapping low 0, high 8 onto 1
                    // to 5 sends 3 to 2.5, which rounds to 2, and sends 5 to 3.5, which rounds to
                    // 4.
                    p.Value = Math.Round(relativeValue * chosenRange + lowerValue, 0);
                }
            
            }
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);
        }
    }
}

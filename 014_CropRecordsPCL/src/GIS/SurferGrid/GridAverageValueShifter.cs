/*
 * Returns a clone of the grid whose non-null values are divided by the product of the grid's mean
 * and averageToMake. When enabled is false, the clone is returned with its values unchanged.
 */
using System.Collections.Immutable;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridAverageValueShifter
    {

        public static Grid CloneAndMakeAverageValueOfGrid(this Grid g, bool enabled, double averageToMake)
        {
            Grid clone = g.Clone();

            if (enabled)
            {
                double totalSum = 0;
                int count = 0;
                foreach (GridPoint point in g.Points)
                {
                    if (point.Value != clone.NullValueFloat)
                    {
                        totalSum = totalSum + point.Value;
                        count++;
                    }
                }

                // The mean skips null cells. For example, a mean of 50 and an averageToMake of 2
                // give a divisor of 100, so a value of 80 becomes 0.8.
                double average = (totalSum / count) * averageToMake;

                foreach (GridPoint point in clone.Points)
                {
                    if (point.Value != clone.NullValueFloat)
                    {
                        point.Value = point.Value / average;
                    }
                }

                // Values were rescaled, so the cached low and high of the clone must be refreshed.
                clone.UpdateValueLowAndValueHigh();
            }

            return clone;
        }
    }
}

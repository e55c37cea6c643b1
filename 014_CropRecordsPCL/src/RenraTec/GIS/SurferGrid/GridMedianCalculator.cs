/*
 * Collects every point value not equal to NullValueFloat and returns their median; a grid with no
 * such values throws.
 */
using RenraTec.GIS.SurferGrid;
using System.Linq;
using CropRecordsPCL.GIS.SurferGrid;

namespace RenraTec.GIS.SurferGrid
{
    public static class GridMedianCalculator
    {
        public static double MedianOfGrid(this Grid g)
        {
            var numbers = new System.Collections.Generic.List<double>();
            foreach (GridPoint p in g.Points)
            {
                if (p.Value != g.NullValueFloat)
                    numbers.Add(p.Value);
            }
            return MedianOfGrid(numbers.ToArray());
        }
        internal static double MedianOfGrid(double[] sourceNumbers)
        {
            if (sourceNumbers == null || sourceNumbers.Length == 0)
                throw new System.Exception("Median of empty array not defined.");
            // Sorting a copy leaves the caller's array in its original order.
            double[] sortedPNumbers = (double[])sourceNumbers.Clone();
            System.Array.Sort(sortedPNumbers);
            int size = sortedPNumbers.Length;
            int mid = size / 2;
            // Even counts average the two middle values: {1,3,5,7} gives mid 2 and (5+3)/2 = 4,
            // while {1,3,5} gives 3.
            if (size % 2 == 0)
                return (sortedPNumbers[mid] + sortedPNumbers[mid - 1]) / 2;
            else 
                return sortedPNumbers[mid];
        }
    }
}

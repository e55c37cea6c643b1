/*
 * Moves a grid so that its median equals a target, by adding one offset in place to every point
 * not equal to NullValueFloat and then refreshing the low and high values; the second method does
 * the same with Parallel.ForEach.
 */
using System.Threading.Tasks;
using RenraTec.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid;

namespace RenraTec.GIS.SurferGrid
{
    public static class GridMedianShifter
    {
        public static void MakeMedianOfGridThisValue(this Grid grid, double valueIWantForMedian)
        {
            double origMedian = grid.MedianOfGrid();
            // For example, a median of 4 and a target of 10 add 6 to each value; a grid with no
            // non-null values throws inside MedianOfGrid.
            double difference = valueIWantForMedian - origMedian;
            foreach (GridPoint p in grid.Points)
            {
                if (p.Value != grid.NullValueFloat)
                    p.Value = p.Value + difference;
            }
            grid.UpdateValueLowAndValueHigh();
        }
        public static void MakeMedianOfGridThisValuePARALLEL(this Grid grid, double valueIWantForMedian)
        {
            double origMedian = grid.MedianOfGrid();
            double difference = valueIWantForMedian - origMedian;
            Parallel.ForEach(grid.Points, p =>
            {
                if (p.Value != grid.NullValueFloat)
                    p.Value = p.Value + difference;
            });
            grid.UpdateValueLowAndValueHigh();
        }
    }
}

/*
 * Builds a full-grid copy in which every non-null cell is set to one given value, then refreshes
 * the copy's value low and high.
 */
namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridHomogenizer
    {
        public static Grid Homogenize(this Grid g, double homogenize)
        {
            Grid newGrid = GridCloner.CloneAndConvertToFullGrid(g);

            foreach (GridPoint p in newGrid.Points)
            {
                // Cells equal to the grid's null value stay null, so only the data footprint
                // survives; homogenize 3 turns 1, 7, null into 3, 3, null.
                if (p.Value != newGrid.NullValueFloat)
                {
                    p.Value = homogenize;
                }
            }
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(newGrid);

            return newGrid;
        }
        public static Grid homogenize(this Grid g, bool enabled, double homogenize)
        {
            if (!enabled)
            {
                // When disabled the values are left as they are, but the result still goes through
                // the same full-grid conversion.
                return GridCloner.CloneAndConvertToFullGrid(g);
            }
            return Homogenize(g, homogenize);
        }

        public static Grid homogenizeGridValues(this Grid g, double homogenize)
        {
            Grid newGrid = GridCloner.CloneAndConvertToFullGrid(g);

            foreach (GridPoint p in newGrid.Points)
            {
                if (p.Value != newGrid.NullValueFloat)
                {
                    p.Value = homogenize;
                }
            }
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(newGrid);

            return newGrid;
        }
    }
}

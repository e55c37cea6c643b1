using RenraTec.GIS.SurferGrid;

namespace CropRecordsPCL.GIS.SurferGrid
{
    /// <summary>
    /// Scales the non-null values of a grid in place and returns the same grid.
    /// </summary>
    public static class GridValueMultiplier
    {
        public static T MultiplyValuesOfThisGridBy<T>(this T grid, double multiplier) where T : Grid
        {
            foreach (var p in grid.Points)
            {
                if (!grid.IsNullValueForThisGrid(p.Value))
                {
                    p.Value *= multiplier;
                }
            }

            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);
            return grid;
        }

        public static T DivideValuesOfThisGridBy<T>(this T grid, double divisor) where T : Grid
        {
            return MultiplyValuesOfThisGridBy(grid, 1.0 / divisor);
        }

        /// <summary>
        /// Divides the non-null values of a clone by the divisor; when disabled an unchanged clone
        /// is returned.
        /// </summary>
        public static Grid CloneAndDivideValuesOfGrid(Grid g, double divisor, bool enabled)
        {
            var gOut = GridCloner.Clone(g);
            return enabled ? DivideValuesOfThisGridBy(gOut, divisor) : gOut;
        }
    }
}

using RenraTec.GIS.SurferGrid;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridValueAdder
    {
        /// <summary>
        /// Adds the value to every point of the grid in place; with skipNullValues, null points
        /// stay null.
        /// </summary>
        public static void AddValueToGrid(Grid grid, double valueToAdd, bool skipNullValues)
        {
            foreach (var p in grid.Points)
            {
                if (skipNullValues && grid.IsNullValueForThisGrid(p.Value))
                {
                    continue;
                }

                p.Value += valueToAdd;
            }

            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);
        }
    }
}

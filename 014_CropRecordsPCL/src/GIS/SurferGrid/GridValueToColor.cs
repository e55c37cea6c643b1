using System;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridValueToColor
    {
        /// <summary>
        /// The colour-table colour of a value, read as the bitmap makers read it: ValueLow to
        /// ValueHigh spread over entries 0 to 254. With clampToGridRange a value outside the grid's
        /// range takes the end colour.
        /// </summary>
        public static (int R, int G, int B) GetColorOfThisValueWithinTheGrid(Grid grid, double value, bool clampToGridRange)
        {
            if (clampToGridRange)
            {
                value = Math.Clamp(value, grid.ValueLow, grid.ValueHigh);
            }

            var index = grid.ValueHigh == grid.ValueLow
                ? 0
                : Convert.ToInt32(Math.Round(254.0 * (value - grid.ValueLow) / (grid.ValueHigh - grid.ValueLow)));
            var color = grid.GridColTab.Colors[index];
            return (color.Red, color.Green, color.Blue);
        }
    }
}

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridInvertRange
    {
        /// <summary>
        /// Creates a deep copy AND inverts the range of an entire Grid. This is a deep copy. The locational Grids will all be the same.
        /// For example in exposure grids:
        /// least exposed = 10 and most as = 1 should be least exposed 1 and most 10. All values would simply be found from ValueLow to ValueHigh and the distance between them would be found.
        /// Then the values of every value (that is not a NullValue) would be processed by substracting the distance of that point from ValueLow from The current value being checked.
        /// Dividing this by the distance of ValueHigh minus ValueLow
        /// Subtracting this number from 1.
        /// 
        /// </summary>
        public static Grid CloneAndInvertRange(this Grid g, bool enabled)
        {
            Grid destinationGrid = GridCloner.Clone(g);
            if (enabled)
            {
                // The low and high values must be up to date before the range is measured, because
                // every new value is based on them.
                GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(destinationGrid);
                double valueHighAndLowRangeDistance = Math.Abs(destinationGrid.ValueHigh - destinationGrid.ValueLow);

                foreach (var myPoint in destinationGrid.Points)
                {
                    if (myPoint.Value != destinationGrid.NullValueFloat && valueHighAndLowRangeDistance != 0)
                    {
                        // This works out to high + low - value, a mirror image inside the same
                        // range. Example: range 1..10, value 3 becomes 8. If high equals low, the
                        // distance is 0 and every value is already its own mirror, so it is left.
                        myPoint.Value = (1 - (myPoint.Value - destinationGrid.ValueLow) / valueHighAndLowRangeDistance) * valueHighAndLowRangeDistance + destinationGrid.ValueLow;
                    }
                }
                GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(destinationGrid);
            }
            return destinationGrid;
        }
    }
}

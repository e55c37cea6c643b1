namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridInverter
    {
        /// <summary>
        /// Inverts the values of an entire grid. This is the simplest form where rows and columns are all simply inverted. For -90 to 90, it will go 90 first then -90. For 1 to 10 it will go 10 to 1. This is a strictly cloning method and should not be
        /// adjusted to help with other grids.
        /// </summary>
        /// <param name="g">The grid to invert</param>
        /// <param name="enabled">If true it will invert otherwise it returns the cloned non-inverted grid.</param>
        public static Grid CloneAndInvertGrid(this Grid g, bool enabled = true)
        {
            Grid destinationGrid = GridCloner.Clone(g);
            if (enabled)
            {
                // Each point is updated on its own, so running them in parallel is possible; the
                // value range is only recomputed after all points are done.
                Parallel.ForEach(destinationGrid.Points, p =>
                {
                    if (p.Value != destinationGrid.NullValueFloat)
                    {
                        // Negating reverses the order of values but also flips their sign, for
                        // example a range of 1..10 becomes -10..-1.
                        p.Value = -1 * p.Value;
                    }
                });

                GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(destinationGrid);
            }
            return destinationGrid;
        }
    }
}

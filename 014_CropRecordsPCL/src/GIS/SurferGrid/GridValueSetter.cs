using RenraTec.GIS.SurferGrid;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridValueSetter
    {
        /// <summary>
        /// Sets every non-null point of a clone to the value; null points stay null.
        /// </summary>
        public static Grid CloneAndSetAllNonNullPixelsToValue(Grid grid, double value)
        {
            var clone = GridCloner.Clone(grid);
            foreach (var p in clone.Points)
            {
                if (!clone.IsNullValueForThisGrid(p.Value))
                {
                    p.Value = value;
                }
            }

            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(clone);
            return clone;
        }
    }
}

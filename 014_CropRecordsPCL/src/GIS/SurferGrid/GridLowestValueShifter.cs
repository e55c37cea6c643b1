using System.Threading.Tasks;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridLowestValueShifter
    {
        /// <summary>
        /// Always returns a clone. When enabled is true, every non-null value is shifted by the
        /// same amount, so the lowest value becomes lowestValue and the spread between values is
        /// unchanged.
        /// </summary>
        public static Grid CloneAndMakeLowestValueBySubtractingValueFromAllGridPoints(this Grid g, bool enabled, double lowestValue)
        {
            var clonedGrid = GridCloner.Clone(g);
            if (enabled)
            {
                GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(clonedGrid);
                // Subtract this number to bring the lowest value to the requested value.
                // let's say the value low is 10.2  && they want the ValueLow to be 8.2. This is an amount of 2 that they want subtracted.
                // subtract this from the baseline value ( ValueLow ), that would be 10.2 - (10.2-8.2) = 8.2
                double subtractionValue = clonedGrid.ValueLow - lowestValue;
                Parallel.ForEach(clonedGrid.Points, p =>
                {
                    // Don't shift nulls
                    if (p.Value != clonedGrid.NullValueFloat)
                    {
                        p.Value = p.Value - subtractionValue;
                    }
                });
                // Recomputes the range after the shift. The new ValueLow equals lowestValue, apart
                // from floating-point rounding.
                GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(clonedGrid);
            }
            return clonedGrid;
        }
    }
}

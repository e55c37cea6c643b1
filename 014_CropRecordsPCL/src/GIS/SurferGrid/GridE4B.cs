/*
 * When enabled, returns a clone with every non-null value pulled into the top 1% of the range
 * below ValueHigh; otherwise it returns a plain clone.
 */
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridE4B
    {
        public static Grid MakeE4BGrid(this Grid g, bool enabled)
        {
            var gE4B = g.Clone(); ; //may or may not be used.

            if (enabled)
            {
#pragma warning disable CS0618 // Type or member is obsolete
                // The range is refreshed first so that ValueHigh reflects the cloned points before
                // it is used as the anchor.
                gE4B.UpdateValueLowAndValueHigh();
#pragma warning restore CS0618 // Type or member is obsolete

                Parallel.ForEach(gE4B.Points, p =>
                {
                    if (p.Value != gE4B.NullValueFloat)
                    {
                        // For example, with ValueHigh 100, a value of 40 becomes 100 - 60*0.01 =
                        // 99.4. ValueHigh itself is only read inside the parallel loop.
                        p.Value = gE4B.ValueHigh - ((gE4B.ValueHigh - p.Value) * .01);

                    }
                });
#pragma warning disable CS0618 // Type or member is obsolete
                // The range is recomputed after the squeeze, so ValueLow rises to match the new
                // values.
                gE4B.UpdateValueLowAndValueHigh();
#pragma warning restore CS0618 // Type or member is obsolete
            }
            return gE4B;

        }
    }
}

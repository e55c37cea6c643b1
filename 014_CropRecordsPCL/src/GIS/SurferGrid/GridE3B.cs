using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridE3B
    {
        /// <summary>
        /// E3B needs to match the range. So, we drop the top by ~5%, 
        /// so if the range is 119 down to 42.38  it would just drop the max by 5% (119 - 42.38) For instance.
        /// </summary>
        /// <param name="g"></param>
        /// <returns></returns>
        public static Grid MakeE3BGrid(this Grid g, bool enabled)
        {
            var gE3B = g.Clone(); //may or may not be used.
            if (!enabled)
                return gE3B;
            // Compresses each value toward ValueHigh, keeping 5% of its distance from the top.
            // With range 42.38..119, 42.38 becomes 115.17. It uses the ValueHigh held before the
            // loop.
            Parallel.ForEach(gE3B.Points, p =>
            {
                if (p.Value != gE3B.NullValueFloat)
                {
                    p.Value = gE3B.ValueHigh - ((gE3B.ValueHigh - p.Value) * 0.05);

                }

            });
#pragma warning disable CS0618 // Type or member is obsolete
            // The range has changed, so it is recomputed.
            gE3B.UpdateValueLowAndValueHigh();
#pragma warning restore CS0618 // Type or member is obsolete
            return gE3B;

        }
    }
}

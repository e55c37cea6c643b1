using System;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridGDW_AcresPerPixelCalculator
    {

        /// <summary>
        /// Calculates and returns how many acres are in each pixel of the grid.
        /// </summary>
        public static double CalculateAcresPerPixel(this GridGDW gridGdw)
        {
            // A zero resolution returns 0 instead of a product that would look like a real area.
            if (gridGdw.Xres == 0) return 0;
            if (gridGdw.Yres == 0) return 0;

            // 0.000247105 acres per square metre. For example, 10 m by 10 m is 100 m², which gives
            // about 0.0247 acres.
            return Math.Abs(Convert.ToDouble(gridGdw.Xres) * Convert.ToDouble(gridGdw.Yres)) * 0.000247105;
        }

    }
}

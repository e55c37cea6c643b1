using System;
using System.Numerics;

namespace CropRecordsPCL.GIS
{
    public static class SmoothingKernelCreators
    {
        /// <summary>
        /// A square Gaussian kernel whose weights add up to 1. The side is odd, so the kernel has a
        /// centre cell: a size of 7 gives 7 by 7 and a size of 6 also gives 7 by 7 (radius 3), the
        /// way MapSmoothers reads a kernel of GetLength(0) / 2 radius.
        /// </summary>
        public static T[,] CreateGaussianKernel<T>(int size, T sigma) where T : INumber<T>
        {
            int radius = size / 2;
            int side = 2 * radius + 1;
            double s = double.CreateChecked(sigma);
            var weights = new double[side, side];
            double total = 0;
            for (int row = -radius; row <= radius; row++)
            {
                for (int column = -radius; column <= radius; column++)
                {
                    double weight = Math.Exp(-(row * row + column * column) / (2 * s * s));
                    weights[row + radius, column + radius] = weight;
                    total += weight;
                }
            }

            var kernel = new T[side, side];
            for (int row = 0; row < side; row++)
            {
                for (int column = 0; column < side; column++)
                {
                    kernel[row, column] = T.CreateChecked(weights[row, column] / total);
                }
            }
            return kernel;
        }
    }
}

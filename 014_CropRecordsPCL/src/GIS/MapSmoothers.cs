using System;
using System.Collections.Generic;
using System.Numerics;
using System.Threading.Tasks;
using static CropRecordsPCL.GIS.ApplicationMapCreator;

namespace CropRecordsPCL.GIS
{
    public static class MapSmoothers
    {
        #region Standard Smoothers

        /// <summary>
        /// Smooth a DEM map using the specified parameters.
        /// </summary>
        /// <param name="inputMap">The map to be smoothed.</param>
        /// <param name="width">The width of the input map in cells.</param>
        /// <param name="height">The height of the input map in cells.</param>
        /// <param name="kernel">The kernel to use for smoothing.</param>
        /// <param name="nullValue">The value to use for null data values.</param>
        /// <returns>The smoothed DEM map.</returns>
        public static T[] Smooth<T>(T[] inputMap, int width, int height, T[,] kernel, T nullValue) where T : INumber<T>
        {
            // Null neighbours are skipped, and the kernel weights actually used form the divisor,
            // so edges and gaps do not drag the result toward nullValue. The kernel is read as
            // square with centre at size / 2, e.g. 5x5 gives radius 2.
            T[] outputMap = new T[width * height];
            int smoothRadius = kernel.GetLength(0) / 2;

            // Rows run in parallel. Each iteration reads only inputMap and writes only its own row
            // of outputMap, so no locking is needed.
            Parallel.For(0, height, (y) =>
            {
                for (int x = 0; x < width; x++)
                {
                    int centerIndex = y * width + x;
                    T sum = T.Zero;
                    T totalValue = T.Zero;
                    for (int kernelRow = -smoothRadius; kernelRow <= smoothRadius; kernelRow++)
                    {
                        for (int kernelColumn = -smoothRadius; kernelColumn <= smoothRadius; kernelColumn++)
                        {
                            int kernelX = x + kernelColumn;
                            int kernelY = y + kernelRow;
                            if (kernelY >= 0 && kernelY < height && kernelX >= 0 && kernelX < width)
                            {
                                int adjacentIndex = kernelY * width + kernelX;
                                if (inputMap[adjacentIndex].Equals(nullValue)) continue;

                                sum += inputMap[adjacentIndex] * kernel[smoothRadius + kernelRow, smoothRadius + kernelColumn];
                                totalValue += kernel[smoothRadius + kernelRow, smoothRadius + kernelColumn];
                            }
                        }
                    }
                    // A cell with no usable weighted neighbour gets nullValue.
                    outputMap[centerIndex] = T.IsZero(totalValue) ? nullValue : sum / totalValue;
                }
            });
            return outputMap;
        }

        /// <summary>
        /// Smooths with weights from CreateApplicationMap, its radius taken from the kernel size.
        /// By default only cells equal to nullValue are excluded.
        /// </summary>
        public static T[] SmoothCoreFringe<T>(T[] inputMap, bool[] coreMap, int width, int height, T[,] kernel, 
            T nullValue, Func<T, bool> isExcluded = null) where T : IFloatingPoint<T>
        {
            int smoothRadius = kernel.GetLength(0) / 2;
            T[] applicationMap = CreateApplicationMap(inputMap, coreMap, width, height, smoothRadius);
            isExcluded ??= (mapValue) => mapValue.Equals(nullValue);

            return SmoothUsingApplicationMap(inputMap, width, height, kernel, smoothRadius, applicationMap, isExcluded);
        }

        /// <summary>
        /// Same as SmoothCoreFringe, but the weights come from both sides of the core boundary
        /// through CreateBidirectionalApplicationMap.
        /// </summary>
        public static T[] SmoothCoreMarginBoundary<T>(T[] inputMap, bool[] coreMap, int width, int height, T[,] kernel, T nullValue,
            Func<T, bool> isExcluded = null) where T : IFloatingPoint<T>
        {
            int smoothRadius = kernel.GetLength(0) / 2;
            T[] applicationMap = CreateBidirectionalApplicationMap(inputMap, coreMap, width, height, smoothRadius);
            isExcluded ??= (mapValue) => mapValue.Equals(nullValue);

            return SmoothUsingApplicationMap(inputMap, width, height, kernel, smoothRadius, applicationMap, isExcluded);
        }

        /// <summary>
        /// Excluded cells are copied unchanged. Every neighbour is weighted by kernel value times
        /// its own application weight. The result is then blended with the input by the centre
        /// cell's weight.
        /// </summary>
        private static T[] SmoothUsingApplicationMap<T>(T[] inputMap, int width, int height, T[,] kernel, int smoothRadius, T[] applicationMap, 
            Func<T, bool> isExcluded) where T : IFloatingPoint<T>
        {
            T[] outputMap = new T[width * height];
            Parallel.For(0, height, (y) =>
            {
                for (int x = 0; x < width; x++)
                {
                    int centerIndex = y * width + x;
                    if (isExcluded(inputMap[centerIndex]))
                    {
                        outputMap[centerIndex] = inputMap[centerIndex];
                        continue;
                    }
                    T margin = applicationMap[centerIndex];
                    // Zero obtained through Convert.ChangeType, which needs T to be convertible
                    // from int or it throws.
                    T sum = ((T)Convert.ChangeType(0, typeof(T)));
                    T totalValue = ((T)Convert.ChangeType(0, typeof(T)));
                    for (int kernelRow = -smoothRadius; kernelRow <= smoothRadius; kernelRow++)
                    {
                        for (int kernelColumn = -smoothRadius; kernelColumn <= smoothRadius; kernelColumn++)
                        {
                            int kernelX = x + kernelColumn;
                            int kernelY = y + kernelRow;
                            if (kernelY >= 0 && kernelY < height && kernelX >= 0 && kernelX < width)
                            {
                                int adjacentIndex = kernelY * width + kernelX;
                                if (isExcluded(inputMap[adjacentIndex])) continue;

                                T kernelValue = kernel[smoothRadius + kernelRow, smoothRadius + kernelColumn];
                                sum += inputMap[adjacentIndex] * kernelValue * applicationMap[adjacentIndex];
                                totalValue += kernelValue * applicationMap[adjacentIndex];
                            }
                        }
                    }
                    // Example of the blend below: centre weight 0.25, input 100, smoothed 104
                    // gives 101.
                    outputMap[centerIndex] = totalValue > T.Zero ? sum / totalValue : sum;

                    if (!margin.Equals(T.Zero))
                    {
                        T coreMapValue = outputMap[centerIndex];
                        // A smoothed result of exactly zero counts as no result, and the input
                        // value is used in its place.
                        coreMapValue = coreMapValue.Equals(T.Zero) ? inputMap[centerIndex] : coreMapValue;
                        outputMap[centerIndex] = inputMap[centerIndex] * (T.One - margin) + coreMapValue * margin;
                    }
                    else
                    {
                        // A cell of weight 0 (the core, or beyond the fringe) keeps its input.
                        outputMap[centerIndex] = inputMap[centerIndex];
                    }
                }
            });

            return outputMap;
        }

        /// <summary>
        /// Smooth an input map using a simple median filter.
        /// This will ignore null values and not change them.
        /// </summary>
        /// <param name="inputMap">The map to smooth.</param>
        /// <param name="width">The width of the input map in cells.</param>
        /// <param name="height">The height of the input map in cells.</param>
        /// <param name="radius">Radius of the neighborhood used in smoothing</param>
        /// <param name="nullValue">The null data value of the map.</param>
        public static T[] SmoothUsingMedianFilter<T>(T[] inputMap, int width, int height, int radius, T nullValue) where T : INumber<T>
        {
            // The window is a (2 * radius + 1) square with null cells left out. For an even count
            // the upper middle value is taken, e.g. 4 values give the third smallest.
            T[] outputMap = new T[width * height];
            Parallel.For(0, height, (y) =>
            {
                for (int x = 0; x < width; x++)
                {
                    int centerIndex = y * width + x;
                    if (inputMap[centerIndex].Equals(nullValue))
                    {
                        outputMap[centerIndex] = inputMap[centerIndex];
                        continue;
                    }

                    // A new list is allocated for every non-null cell.
                    List<T> neighbors = new List<T>();
                    for (int kernelY = -radius; kernelY <= radius; kernelY++)
                    {
                        for (int kernelX = -radius; kernelX <= radius; kernelX++)
                        {
                            int pixelX = x + kernelX;
                            int pixelY = y + kernelY;
                            if (pixelY >= 0 && pixelY < height && pixelX >= 0 && pixelX < width)
                            {
                                int adjacentIndex = pixelY * width + pixelX;
                                if (inputMap[adjacentIndex].Equals(nullValue)) continue;

                                neighbors.Add(inputMap[adjacentIndex]);
                            }
                        }
                    }
                    if (neighbors.Count > 0)
                    {
                        neighbors.Sort();  // Sorting the neighbors to find the median
                        outputMap[centerIndex] = neighbors[neighbors.Count / 2];
                    }
                    else
                    {
                        outputMap[centerIndex] = inputMap[centerIndex];
                    }
                }
            });

            return outputMap;
        }
        #endregion

        #region Do Not Use - Under Construction

        /// <summary>
        /// This function smooths the input map using a specific smoothing pattern.
        /// The smoothing is performed by averaging the values of non-null neighboring cells within a certain range,
        /// following the given constant pattern.
        /// THIS METHOD IS FOR A SPECIFIC PURPOSE and NOT RECOMMENDED FOR GENERAL PURPOSE USE
        /// </summary>
        /// <param name="inputMap">The initial 2D array that contains the data to be smoothed.</param>
        /// <param name="width">The width of the inputMap 2D array.</param>
        /// <param name="height">The height of the inputMap 2D array.</param>
        /// <param name="smoothingLevel">The level of smoothing to be performed.</param>
        /// <returns>The smoothed 2D array.</returns>
        [Obsolete("This method is designed for a specific purpose and not recommended for general purpose use. Consider using an alternative smoothing approach.")]
        public static float[] SmoothConstantPattern(float[] inputMap, int width, int height, int smoothingLevel, float nullValue)
        {
            // Prepare the smoothing pattern arrays
            GetSmoothingPattern(smoothingLevel, out int range, out int[] patternStart, out int[] patternEnd);

            // Starting from nullValue means null or NaN cells, and cells with no valid neighbour,
            // come out as nullValue. A NaN input therefore becomes nullValue.
            float[] outputMap = new float[inputMap.Length];

            // Initialize each cell of the outputMap with the null value
            for (int i = 0; i < outputMap.Length; i++) outputMap[i] = nullValue;

            // Parallel rows are independent because each writes only its own row of outputMap.
            Parallel.For(0, height, (int i) =>
            {
                // For each row in the map, compute the summation and average directly into the outputMap.
                int rowStart = i * width; // Store the start of the current row
                for (int j = 0; j < width; j++)
                {
                    float investigatedValue = inputMap[rowStart + j];

                    // Ignores Null and NaN values
                    if (investigatedValue != nullValue && !float.IsNaN(investigatedValue))
                    {
                        float sum = 0;
                        int count = 0;

                        // Iterate over the neighbors within the defined range
                        for (int k = -range; k <= range; k++)
                        {
                            int rowIndex = i + k; // Current neighbor's row
                            int index = rowIndex * width; // Compute index just once per loop over neighbors

                            // Check that we're still within bounds of the array
                            if (rowIndex >= 0 && rowIndex < height)
                            {
                                // Determine the range of columns we should consider in this row based on the smoothing pattern
                                int patternIndex = k + range;
                                int colEndCheck = patternEnd[patternIndex];
                                // patternStart and patternEnd give the column offsets allowed in
                                // the row at offset k. See GetSmoothingPattern.
                                for (int l = patternStart[patternIndex]; l <= colEndCheck; l++)
                                {
                                    int colIndex = j + l;
                                    // Make sure we're within bounds of the row
                                    if (colIndex >= 0 && colIndex < width)
                                    {
                                        investigatedValue = inputMap[index + colIndex];
                                        // Ignore Null and NaN values
                                        if (investigatedValue != nullValue && !float.IsNaN(investigatedValue))
                                        {
                                            sum += investigatedValue;
                                            count++;
                                        }
                                    }
                                }
                            }
                        }
                        // update the output map with the average
                        if (count > 0) outputMap[rowStart + j] = sum / count;
                    }
                }
            });
            return outputMap;
        }

        /// <summary>
        /// This function smooths the input map using a specific smoothing pattern.
        /// The smoothing is performed by averaging the values of non-null neighboring cells within a certain range,
        /// following the given constant pattern.
        /// THIS METHOD IS FOR A SPECIFIC PURPOSE and NOT RECOMMENDED FOR GENERAL PURPOSE USE
        /// </summary>
        /// <param name="inputMap">The initial 2D array that contains the data to be smoothed.</param>
        /// <param name="width">The width of the inputMap 2D array.</param>
        /// <param name="height">The height of the inputMap 2D array.</param>
        /// <param name="smoothingLevel">The level of smoothing to be performed.</param>
        /// <returns>The smoothed 2D array.</returns>
        [Obsolete("This method is designed for a specific purpose and not recommended for general purpose use. Consider using an alternative smoothing approach.")]
        public static float[] SmoothConstantPatternSequential(float[] inputMap, int width, int height, int smoothingLevel, float nullValue)
        {
            // Prepare the smoothing pattern arrays
            GetSmoothingPattern(smoothingLevel, out int range, out int[] patternStart, out int[] patternEnd);

            // Gives the same values as SmoothConstantPattern, computed on one thread.
            float[] outputMap = new float[inputMap.Length];

            // Initialize each cell of the outputMap with the null value
            for (int i = 0; i < outputMap.Length; i++) outputMap[i] = nullValue;

            for (int i = 0; i < height; i++)
            {
                // For each row in the map, compute the summation and average directly into the outputMap.
                int rowStart = i * width; // Store the start of the current row
                for (int j = 0; j < width; j++)
                {
                    float investigatedValue = inputMap[rowStart + j];

                    // Ignores Null and NaN values
                    if (investigatedValue != nullValue && !float.IsNaN(investigatedValue))
                    {
                        float sum = 0;
                        int count = 0;

                        // Iterate over the neighbors within the defined range
                        for (int k = -range; k <= range; k++)
                        {
                            int rowIndex = i + k; // Current neighbor's row
                            int index = rowIndex * width; // Compute index just once per loop over neighbors

                            // Check that we're still within bounds of the array
                            if (rowIndex >= 0 && rowIndex < height)
                            {
                                // Determine the range of columns we should consider in this row based on the smoothing pattern
                                int colStart = patternStart[k + range];
                                int colEnd = patternEnd[k + range];

                                // Loop over each column within the specific pattern
                                for (int l = colStart; l <= colEnd; l++)
                                {
                                    int colIndex = j + l;
                                    // Make sure we're within bounds of the row
                                    if (colIndex >= 0 && colIndex < width)
                                    {
                                        investigatedValue = inputMap[index + colIndex];
                                        // Ignore Null and NaN values
                                        if (investigatedValue != nullValue && !float.IsNaN(investigatedValue))
                                        {
                                            sum += investigatedValue;
                                            count++;
                                        }
                                    }
                                }
                            }
                        }
                        // update the output map with the average
                        if (count > 0) outputMap[rowStart + j] = sum / count;
                    }
                }
            }
            return outputMap;
        }
        #endregion
        /// <summary>
        /// smoothingLevel must be at least 1, since 0 makes a negative array length, which throws.
        /// Level 1 is the centre cell only, and level 2 is a full 3x3. Level 3 gives row offsets
        /// -2..2 with column spans [-1,1], [-2,2], [-2,2], [-2,2], [-1,1], a rounded window.
        /// </summary>
        private static void GetSmoothingPattern(int smoothingLevel, out int range, out int[] patternStart, out int[] patternEnd)
        {
            range = smoothingLevel - 1;
            patternStart = new int[(smoothingLevel * 2) - 1];
            patternEnd = new int[(smoothingLevel * 2) - 1];
            for (int i = 0; i < smoothingLevel; i++)
            {
                if (i < smoothingLevel - 1)
                {
                    patternStart[i] = -i - 1;
                    patternEnd[i] = i + 1;

                    // Mirrors row i to the opposite side so the pattern is symmetric top to
                    // bottom.
                    patternStart[range * 2 - i] = -i - 1;
                    patternEnd[range * 2 - i] = i + 1;
                }
                else
                {
                    patternStart[i] = -i;
                    patternEnd[i] = i;
                }
            }
        }
    }
}

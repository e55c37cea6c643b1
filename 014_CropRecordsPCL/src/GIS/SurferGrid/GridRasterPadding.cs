/*
 * Grows the valid area of a raster by one pixel: each null pixel that touches a valid pixel above,
 * below, left or right gets a value in a new grid of the same size, and the source is only read.
 * Two methods fill that ring with an average taken from nearby source pixels, one of them scaling
 * it by a factor, and the third fills it with one fixed value. Null pixels with no valid four-way
 * neighbour stay null, so calling a method again grows the area by one more pixel.
 */
using CropRecordsPCL.GIS.SurferGrid;


using System.Threading.Tasks;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridRasterPadding
    {
        /// <summary>
        /// Works column by column in parallel. A filled neighbour gets getAverageValueNearPixel of
        /// the source around that neighbour's own position, so its value does not depend on which
        /// valid pixel reached it first; the 'still null in newTable' test only skips computing it
        /// again. Example: a valid pixel at (2,2) whose pixels (2,3) and (3,2) are null in the
        /// source fills both, while (2,1) and (1,2), if valid, are only copied.
        /// </summary>
        public static GridRaster GridRasterPadByOnePixel(this GridRaster array, int distanceForAveragingFunctionInPixels)
        {
            // The output starts as all null, and each valid pixel's own value is copied from the
            // source grid.
            GridRaster newTable = GridRasterCreateNew.CreateNewGridRasterOfSameSize(array);
            // Must run before the loop: untouched pixels stay null, and the 'not yet filled' tests
            // on newTable rely on every pixel starting at the null value.
            GridRasterFill.FillWIthNullValueFloat(newTable);
            
            // Each task owns one column x but also writes into columns x-1 and x+1, which other
            // tasks own; those writes only target pixels that are null in the source, so they
            // never land on a copied valid pixel.
            Parallel.For(0, array.XCols, x =>
            {
                for (int y = 0; y < array.YRows; y++)
                {
                    // Equality is exact, so only pixels holding precisely the grid's null value
                    // count as missing.
                    if (array[x, y] != array.NullValueFloat)
                    {
                        newTable[x, y] = array[x, y];
                        // The neighbour check reads the source grid.
                        if (GridRasterNeighboringNullPixelChecker.DoesThisPixelHaveANeighboringNullPixel(array, x, y))
                        {
                            //for safety with the 'Parallel' function, don't write to the passed in array only to the newly created array
                            if (y + 1 < array.YRows && array[x, y + 1] == array.NullValueFloat && newTable[x, y + 1] == array.NullValueFloat)
                            {
                                double valueToSet = GridRasterAverageValueNearPixelCalculator.getAverageValueNearPixel(array, x, y + 1, distanceForAveragingFunctionInPixels);
                                newTable[x, y + 1] = valueToSet;
                            }
                            // Each of the four checks tests its bound before indexing, so the edge
                            // rows and columns never read outside the grid.
                            if (y - 1 >= 0 && array[x, y - 1] == array.NullValueFloat && newTable[x, y - 1] == array.NullValueFloat)
                            {
                                double valueToSet = GridRasterAverageValueNearPixelCalculator.getAverageValueNearPixel(array, x, y - 1, distanceForAveragingFunctionInPixels);
                                newTable[x, y - 1] = valueToSet;
                            }
                            if (x + 1 < array.XCols && array[x + 1, y] == array.NullValueFloat && newTable[x + 1, y] == array.NullValueFloat)
                            {
                                double valueToSet = GridRasterAverageValueNearPixelCalculator.getAverageValueNearPixel(array, x + 1, y, distanceForAveragingFunctionInPixels);
                                newTable[x + 1, y] = valueToSet;
                            }
                            if (x - 1 >= 0 && array[x - 1, y] == array.NullValueFloat && newTable[x - 1, y] == array.NullValueFloat)
                            {
                                double valueToSet = GridRasterAverageValueNearPixelCalculator.getAverageValueNearPixel(array, x - 1, y, distanceForAveragingFunctionInPixels);
                                newTable[x - 1, y] = valueToSet;
                            }
                        }
                    }
                }
            });

            return newTable;
        }

        /// <summary>
        /// Same walk as GridRasterPadByOnePixel, but only the newly filled ring is multiplied by
        /// scalingFactor, and valid source pixels are copied unscaled. Example: an average of 8
        /// with scalingFactor 0.5 writes 4 into the padded pixel.
        /// </summary>
        public static GridRaster PadGridRasterByOnePixelAndScaleTheValueByAFactor(this GridRaster array, int distanceForAveragingFunctionInPixels, double scalingFactor)
        {
            GridRaster newTable = GridRasterCreateNew.CreateNewGridRasterOfSameSize(array);
            GridRasterFill.FillWIthNullValueFloat(newTable);

            Parallel.For(0, array.XCols, x =>
            {
                for (int y = 0; y < array.YRows; y++)
                {
                    if (array[x, y] != array.NullValueFloat)
                    {
                        newTable[x, y] = array[x, y];
                        // As in the unscaled version, the neighbour check reads the source grid.
                        if (GridRasterNeighboringNullPixelChecker.DoesThisPixelHaveANeighboringNullPixel(array, x, y))
                        {    //for safety with the 'Parallel' function, don't write to the passed in array only to the newly created array
                            if (y + 1 < array.YRows && array[x, y + 1] == array.NullValueFloat && newTable[x, y + 1] == array.NullValueFloat)
                            {
                                double valueToSet = GridRasterAverageValueNearPixelCalculator.getAverageValueNearPixel(array, x, y + 1, distanceForAveragingFunctionInPixels);
                                // A pixel already filled and scaled from another valid neighbour
                                // no longer holds the null value, so it is skipped rather than
                                // scaled again; if two columns reach it at once, both write the
                                // same scaled value.
                                newTable[x, y + 1] = valueToSet * scalingFactor;
                            }
                            if (y - 1 >= 0 && array[x, y - 1] == array.NullValueFloat && newTable[x, y - 1] == array.NullValueFloat)
                            {
                                double valueToSet = GridRasterAverageValueNearPixelCalculator.getAverageValueNearPixel(array, x, y - 1, distanceForAveragingFunctionInPixels);
                                newTable[x, y - 1] = valueToSet * scalingFactor;
                            }
                            if (x + 1 < array.XCols && array[x + 1, y] == array.NullValueFloat && newTable[x + 1, y] == array.NullValueFloat)
                            {
                                double valueToSet = GridRasterAverageValueNearPixelCalculator.getAverageValueNearPixel(array, x + 1, y, distanceForAveragingFunctionInPixels);
                                newTable[x + 1, y] = valueToSet * scalingFactor;
                            }
                            if (x - 1 >= 0 && array[x - 1, y] == array.NullValueFloat && newTable[x - 1, y] == array.NullValueFloat)
                            {
                                double valueToSet = GridRasterAverageValueNearPixelCalculator.getAverageValueNearPixel(array, x - 1, y, distanceForAveragingFunctionInPixels);
                                newTable[x - 1, y] = valueToSet * scalingFactor;
                            }
                        }
                    }
                }
            });
            return newTable;
        }


        /// <summary>
        /// for each non-noDataValue pixel, if it has an adjacent pixel that's a noDataValue pixel
        /// then set that adjacent pixel to the homogenized value
        /// </summary>
        /// <param name="array"></param>
        /// <returns></returns>
        public static GridRaster PadHomogenized2DArrayByOnePixel(this GridRaster array, double homogenizedValue)
        {
            GridRaster newTable = GridRasterCreateNew.CreateNewGridRasterOfSameSize(array);
            GridRasterFill.FillWIthNullValueFloat(newTable);
            long xCols = array.XCols;
            long yRows = array.YRows;
            // Runs sequentially, x outer and y inner, and computes no average. Example: a column
            // reading 5, null, 7 in the source becomes 5, h, 7 when the check passes for (x,0),
            // because (x,2) then finds its upper neighbour already equal to h and leaves it.
            for (int x = 0; x < array.XCols; x++)
            {
                for (int y = 0; y < array.YRows; y++)
                {
                    if (x < xCols && y < yRows && array[x, y] != array.NullValueFloat)
                    {
                        // The check runs against the output grid, which is still mostly null at
                        // this point. A pixel that fails it is copied as it is below.
                        if (GridRasterNeighboringNullPixelChecker.DoesThisPixelHaveANeighboringNullPixel(newTable, x, y))
                        {
                            // The '!= homogenizedValue' test stops a pixel padded from an earlier
                            // valid neighbour from being written again with the same value.
                            if (y + 1 < yRows && array[x, y + 1] == array.NullValueFloat && newTable[x, y + 1] != homogenizedValue)
                            {
                                newTable[x, y + 1] = homogenizedValue;
                                
                            }

                            if (y - 1 >= 0 && array[x, y - 1] == array.NullValueFloat && newTable[x, y - 1] != homogenizedValue)
                            {
                                newTable[x, y - 1] = homogenizedValue;
                            }

                            if (x + 1 < xCols && array[x + 1, y] == array.NullValueFloat && newTable[x + 1, y] != homogenizedValue)
                            {
                                newTable[x + 1, y] = homogenizedValue;
                            }

                            if (x - 1 >= 0 && array[x - 1, y] == array.NullValueFloat && newTable[x - 1, y] != homogenizedValue)
                            {
                                newTable[x - 1, y] = homogenizedValue;
                            }

                            //if it's overwritten the value set here, then don't write over it
                            if (newTable[x, y] != homogenizedValue)
                            {
                                newTable[x, y] = array[x, y];
                            }
                        }
                        else
                        {
                            newTable[x, y] = array[x, y];
                        }
                        
                    
                    }
                }
            }
            return newTable;
        }
    }
}

using System;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public class GridLowerAndUpperRangeByPixelSetter
    {
        /// <summary>
        /// This sets the lower and upper range values that can be used either with the grid view color palette OR simplified colors, but does not affect the actual grid or associated color data - these
        /// should only affect contours and display.
        /// </summary>
        /// <param name="h">The grid to set values on.</param>
        /// <param name="lowerRange">The lower pixel value of the range</param>
        /// <param name="upperRange">The upper pixel value of the range</param>
        /// <returns></returns>
        public static Grid SetLowerAndUpperRangeOnGridByPixel(Grid h, double lowerRange, double upperRange)
        {

            var g = GridCloner.Clone(h);
            GridRaster doubleArray = GridToGridRasterConverter.MakeGridRaster(g);
            var (X1,Y1,X2,Y2) = GiveMeTheCoordinatesOfTwoNullPixelsInThisGrid(doubleArray);
            // The search throws when no pair is found, so the sentinel check never triggers.
            if (X1 == int.MinValue || Y1 == int.MinValue || X2 == int.MinValue || Y2 == int.MinValue)
            {
                throw new Exception("Could not find two null pixels in this grid to assign upper and lower range values to.");
            }
            g.customLowerPixelValue = lowerRange;
            g.customLowerPixelValueXLocation = X1;
            g.customLowerPixelValueYLocation = Y1;
            doubleArray[g.customLowerPixelValueXLocation,g.customLowerPixelValueYLocation] = lowerRange;
            g.customUpperPixelValue = upperRange;
            g.customUpperPixelValueXLocation = X2;
            g.customUpperPixelValueYLocation = Y2;
            doubleArray[g.customUpperPixelValueXLocation,g.customUpperPixelValueYLocation] = upperRange;
            g.customPixelValuesSet = true;
            bool lowFound = false, highFound = false;
            // The loop stops at 1, so the point at index 0 is never matched.
            for (int i = g.Points.Count - 1; i > 0; i--)
            {
                if (g.Points[i].XPos == X1 && g.Points[i].YPos == Y1)
                {
                    g.Points[i].Value = lowerRange;
                    lowFound = true;
                }

                if (g.Points[i].XPos == X2 && g.Points[i].YPos == Y2)
                {
                    g.Points[i].Value = upperRange;
                    highFound = true;
                }

                // This uses the non-short-circuit &, which gives the same result here because both
                // operands are plain bools.
                if (lowFound & highFound)
                {
                    break;
                }
            }

            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(g);
            return g;
        }

        private static (int, int, int, int) GiveMeTheCoordinatesOfTwoNullPixelsInThisGrid(GridRaster doubleArray)
        {
            // Get the x dimension
            int x = doubleArray.XCols;
            // Get the y dimension
            int y = doubleArray.YRows;
            // Scans from the last column and last row backwards and returns the first cell whose
            // row above is also null. The condition yIndex > 1 skips rows 0 and 1 as the lower
            // cell.
            for (int xIndex = x - 1; xIndex >= 0; xIndex--)
            {
                for (int yIndex = y - 1; yIndex >= 0; yIndex--)
                {
                    if (yIndex > 1 &&
                        doubleArray[xIndex,yIndex] == doubleArray.NullValueFloat &&
                        doubleArray[xIndex,yIndex - 1] == doubleArray.NullValueFloat)
                    {
                        return (xIndex, yIndex, xIndex, yIndex - 1);
                    }
                }
            }
            throw new Exception("Could not find two null pixels in this grid to assign upper and lower range values to.");
        }
    }
}

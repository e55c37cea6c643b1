/*
 * Averages several grids of the same dimensions point by point into a clone of the first grid.
 * Points are matched by their position in each Points list, and each average ignores values equal
 * to double.MaxValue or NullFloatValue; a flag can instead null any point missing from one of the
 * grids.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Helper.Statistics;
using CropRecordsPCL.GIS.SurferGrid;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public class GridsAverager
    {
        /// <summary>
        /// Compared against directly, not against each grid's own NullValueFloat.
        /// </summary>
        private const double NullFloatValue = 1.701410009187828e+38;

        //attempts to return the average grid of all supplied grids - returns null if the grids aren't all the same size
        public static T AverageGrids<T>(List<T> gridsToAverage, bool onlyAddIfPointIsInAllLayers) where T : Grid, new()
        {
            if (gridsToAverage == null)
            {
                return null;
            }
            if (gridsToAverage.Count == 0)
            {
                return null;
            }

            // Only columns and rows are compared; the loop below also assumes that every grid's
            // Points list is at least as long as the first one.
            if (!GridsMatchingSizeChecker.GridsAreAllTheSameSize(gridsToAverage))
            {
                return null;
            }

            // A single grid is returned as a plain clone.
            if (gridsToAverage.Count == 1)
            {
                return GridCloner.Clone<T>(gridsToAverage[0]);
            }


            List<List<GridPoint>> allPoints = new List<List<GridPoint>>();
            foreach (T grid in gridsToAverage)
            {
                allPoints.Add(grid.Points);
            }

            //Clone the first grid as the template
            T averagedGrid = GridCloner.Clone<T>(gridsToAverage[0]);
            List<GridPoint> averagedPoints = averagedGrid.Points;
            int points = allPoints[0].Count();
            for (int pointNumber = 0; pointNumber < points; pointNumber++)
            {
                averagedPoints[pointNumber].Value = CalculateAverageValueOfSinglePixel<T>(allPoints, pointNumber, onlyAddIfPointIsInAllLayers);
            }
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(averagedGrid);
            return averagedGrid;
        }

        private static double CalculateAverageValueOfSinglePixel<T>(List<List<GridPoint>> allGridPoints, int pointNumber, bool onlyAddIfPointIsInAllLayers) where T : Grid, new()
        {
            double tempTotal = 0;
            int numFoundNonZeros = 0;
            bool allPointsFoundInList = true;

            foreach (List<GridPoint> grdP in allGridPoints)
            {
                GridPoint p = grdP[pointNumber];
                // Example: values 2, null and 4 average to 3; with onlyAddIfPointIsInAllLayers
                // set, the point becomes NullFloatValue instead, as it does when every value is
                // null. A value of zero still counts.
                if (p.Value == double.MaxValue || p.Value == NullFloatValue)
                {
                    allPointsFoundInList = false;
                }
                else
                {
                    tempTotal += p.Value;
                    numFoundNonZeros++;
                }
            }
            if (numFoundNonZeros > 0)
            {
                if (!allPointsFoundInList & onlyAddIfPointIsInAllLayers)
                {
                    return NullFloatValue;
                }
                return tempTotal / numFoundNonZeros;
            }
            return NullFloatValue;
        }
    }
}

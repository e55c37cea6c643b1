using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Helper.Statistics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.GIS.SurferGrid
{
	[SRDISingleton]
	public class GridsCoefficientOfVariationCalculator
    {
		/// <summary>
		/// Pixels equal to this or to double.MaxValue count as null. The grid's own NullValueFloat
		/// is not consulted.
		/// </summary>
		private const double NullFloatValue = 1.701410009187828e+38;

		//attempts to calculate coefficient of variation for all grids supplied as a list
		//validates that the grids match in rows and cols first,
		//if there is only one grid then returns a clone of that grid
		//if there are more than one, then the new coefficient of variation grid is calculated, pixel by pixel
		public T CalculateCoefficientOfVariationOfGrids<T>(List<T> gridsToCalculateCoefficientOfVariation) where T : Grid, new()
        {
			if (gridsToCalculateCoefficientOfVariation == null)
			{
				return null;
			}
			if (gridsToCalculateCoefficientOfVariation.Count == 0)
			{
				return null;
			}

			if (!GridsMatchingSizeChecker.GridsAreAllTheSameSize(gridsToCalculateCoefficientOfVariation))
			{
				return null;
			}

			// A single grid comes back as a clone of its values, not a coefficient of variation.
			if (gridsToCalculateCoefficientOfVariation.Count == 1)
			{
				return GridCloner.Clone<T>(gridsToCalculateCoefficientOfVariation[0]);
			}

            List<List<GridPoint>> allPoints = new List<List<GridPoint>>();
            foreach (T grid in gridsToCalculateCoefficientOfVariation)
            {
                allPoints.Add(grid.Points);
            }

            //Clone the first grid as the template
            T calculatedGrid = GridCloner.Clone<T>(gridsToCalculateCoefficientOfVariation[0]);
            List<GridPoint> calculatedPoints = calculatedGrid.Points;
            // Points are paired by list position, which assumes that grids of the same size store
            // their points in the same order.
            int points = allPoints[0].Count();
            for (int pointNumber = 0; pointNumber < points; pointNumber++)
            {
                calculatedPoints[pointNumber].Value = CalculateCoefficientOfVariationForSinglePixel<T>(allPoints, pointNumber);
            }
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(calculatedGrid);
			return calculatedGrid;
		}

		private static double CalculateCoefficientOfVariationForSinglePixel<T>(List<List<GridPoint>> allGridPoints, int pointNumber) where T : Grid, new()
        {
           List<double> nonNullPixels = new List<double>();

            foreach (List<GridPoint> grdP in allGridPoints)
            {
                GridPoint p = grdP[pointNumber];
                if (p.Value != double.MaxValue && p.Value != NullFloatValue)
                {
                    nonNullPixels.Add(p.Value);
                }
            }

            // A pixel needs at least three valid layers, or it is set to null.
            if (nonNullPixels.Count() < 3)  //to start, hardcode this to a minimum of n
            {
                return NullFloatValue;
            }
            return CoefficientOfVariation_Helper.CoefficientOfVariation(nonNullPixels);
        }
    }
}

/*
 * Walks every pixel of a raster once, skipping null values, and gathers the mean, minimum, maximum
 * and standard deviation into a GridRasterStatistics object.
 */
using CropRecordsPCL.Helper.Statistics;
using MathNet.Numerics.Statistics;
using System.Collections.Generic;

namespace CropRecordsPCL.GIS.SurferGrid
{
	public class GridRasterStatistics
	{
		public double AverageValue {get;set;}
		/// <summary>
		/// These start at the opposite extremes so that the first valid pixel replaces both; a
		/// raster with no valid pixels keeps these sentinel values.
		/// </summary>
		public double MinValue { get; set; } = double.MaxValue;
		public double MaxValue { get; set; } = double.MinValue;
		public double StandardDeviation { get; set; }
	}

	public class GridRasterStatisticsCalculator:IGridRasterStatisticsCalculator
	{
		public GridRasterStatistics CalculateGridRasterStatistics(GridRaster gridRaster)
		{
			GridRasterStatistics statistics = new GridRasterStatistics();

			double sum = 0;
			long numPoints = 0;
			List<double> allPoints = new List<double>();    //for standard deviation
            double standardDeviatation;


            for (int x = 0; x < gridRaster.XCols; x++)
			{
				for (int y = 0; y < gridRaster.YRows; y++)
				{
					double pointValue = gridRaster[x, y];

					if (!gridRaster.IsNullValue(pointValue))
					{
						allPoints.Add(pointValue);

						sum += pointValue;
						numPoints++;
						if(statistics.MinValue > pointValue)
						{
							statistics.MinValue = pointValue;
						}
						if (statistics.MaxValue < pointValue)
						{
							statistics.MaxValue = pointValue;
						}
					}
				}
			}
			// An all-null raster gives an average of 0 instead of dividing by zero.
			statistics.AverageValue = numPoints == 0 ? 0 : sum / numPoints;


            // MathNet's StandardDeviation is the sample (n-1) form and returns NaN for fewer than
            // two values, which the next line reports as 0.
            standardDeviatation = MathNet.Numerics.Statistics.Statistics.StandardDeviation(allPoints);
            statistics.StandardDeviation = double.IsNaN(standardDeviatation) ? 0 : standardDeviatation;    //return a zero if the standard deviation is NaN - Not a number

            return statistics;

		}
	

    }
}

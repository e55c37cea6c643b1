/*
 * Accumulates the values of one zone point by point, keeping the count, running mean, minimum and
 * maximum, and stores each value so CalculateStatistics can derive the sample standard deviation
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.GIS.SurferGrid
{
	public class GridRasterZoneStatisticsZone
	{
		public int Zone { get; set; }
		public double MinValue { get; set; } = double.MaxValue;
		public double MaxValue { get; set; } = double.MinValue;
		public long NumPoints { get; set; }
		public double Mean { get; set; }
		public double StandardDeviation { get; set; }
		public int MinIndex { get; set; } = -1;
		public int MaxIndex { get; set; } = -1;

		readonly List<double> allPoints = new List<double>();
		private double sum;

		public void AddPoint(double pointValue)
		{
			NumPoints++;
			sum += pointValue;
			// Mean is refreshed on every add, so CalculateStatistics must run after the last
			// AddPoint to use the final mean.
			Mean = sum/NumPoints;
			if (MinValue > pointValue)
			{
				MinValue = pointValue;
			}
			if (MaxValue < pointValue)
			{
				MaxValue = pointValue;
			}
			allPoints.Add(pointValue);
		}

		public void CalculateStatistics()
		{
			double squaredSum = allPoints.Select(val => (val - Mean) * (val - Mean)).Sum();
			// Divides by n-1, so with a single point this is 0/0 and yields NaN.
			this.StandardDeviation = Math.Sqrt(squaredSum / (allPoints.Count() - 1));
		}
	}

}

/*
 * Sorts the differences in place, trims them to the central run that stays close to a straight
 * line, and returns that run with its median.
 */
using MathNet.Numerics.Statistics;
using System;
using System.Collections.Generic;
using System.Linq;
using static CropRecordsPCL.GIS.ElevationCalibrator;

namespace CropRecordsPCL.GIS
{
    public class ElevationCalibrator
    {

        public static (List<double> NormalizedDifferences, double MedianDifference) CalibrateUsingSlopedLine(List<double> differences)
        {
            differences.Sort();

            (List<double> linear, int startIndex, int endIndex) subArray = 
                SimpleSlopedLine.TrimToLinear(differences, GetStandardDeviation(differences));

            double medianVal = subArray.linear.Median();

            return (subArray.linear, medianVal);
        }

        public static double GetStandardDeviation(List<double> differences)
        {
            double mean = differences.Average();
            // This is the population deviation, dividing by the count; an empty list throws from
            // Average before trimming is reached.
            return Math.Sqrt(differences.Average(d => Math.Pow(d - mean, 2)));
        }
    }
}

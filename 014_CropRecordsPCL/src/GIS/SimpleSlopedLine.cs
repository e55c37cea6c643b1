/*
 * Trims a sorted series from both ends until the remaining values fit a straight line against
 * their own indices within a tolerance tied to the spread of the data.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.GIS 
{
    public class SimpleSlopedLine
    {
        public static (List<double> linear, int startIndex, int endIndex) TrimToLinear(List<double> sortedDifferences, double standardDeviation)
        {
            // At least three values are needed for a line fit that can leave a remainder.
            if (sortedDifferences == null || sortedDifferences.Count < 3)
            {
                throw new ArgumentException("The list must contain at least three elements.");
            }

            // Both end values must lie within 5% of one standard deviation of the fitted line
            // before trimming stops.
            double desiredDeviation = 0.05 * standardDeviation;
            // Each step trims count/1000 elements, and at least one: 5000 values are trimmed 5 at
            // a time.
            int increment = Math.Max(1, sortedDifferences.Count / 1000);

            int startIndex = 0;
            int endIndex = sortedDifferences.Count - 1;

            // The line is refitted on every pass, and the loop also ends once only three elements
            // remain.
            while (endIndex - startIndex > 2)
            {
                int count = endIndex - startIndex + 1;
                (double slope, double intercept) = CalculateSlopeAndIntercept(startIndex, endIndex, count);

                double leftDeviation = CalculateDeviation(startIndex, sortedDifferences[startIndex], slope, intercept);
                double rightDeviation = CalculateDeviation(endIndex, sortedDifferences[endIndex], slope, intercept);

                if (leftDeviation <= desiredDeviation && rightDeviation <= desiredDeviation)
                {
                    break;
                }

                // The end that lies farther from the line is trimmed; on a tie, the right end is
                // trimmed.
                if (leftDeviation > rightDeviation)
                {
                    // The trim is capped so that at least three elements remain: with start 0, end
                    // 4 and an increment of 5, only 2 are removed.
                    int trimAmount = Math.Min(increment, endIndex - startIndex - 2);
                    startIndex += trimAmount;
                }
                else
                {
                    int trimAmount = Math.Min(increment, endIndex - startIndex - 2);
                    endIndex -= trimAmount;
                }
            }

            // The returned run is a new list; the input list is left as sorted.
            return (sortedDifferences.Skip(startIndex).Take(endIndex - startIndex + 1).ToList(), startIndex, endIndex);

            (double slope, double intercept) CalculateSlopeAndIntercept(int startIndex, int endIndex, int count)
            {
                double sumX = 0;
                double sumY = 0;
                double sumXY = 0;
                double sumX2 = 0;

                for (int i = startIndex; i <= endIndex; i++)
                {
                    double x = i;
                    double y = sortedDifferences[i];
                    sumX += x;
                    sumY += y;
                    sumXY += x * y;
                    sumX2 += x * x;
                }

                // These are the least-squares slope and intercept over the indices in the window;
                // with at least four distinct indices the denominator is never zero.
                double slope = (count * sumXY - sumX * sumY) / (count * sumX2 - sumX * sumX);
                double intercept = (sumY - slope * sumX) / count;

                return (slope, intercept);
            }

            double CalculateDeviation(double x, double y, double slope, double intercept)
            {
                return Math.Abs(y - (slope * x + intercept));
            }
        }
    }
}

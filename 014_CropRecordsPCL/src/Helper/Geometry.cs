/*
 * Simplifies and smooths point sequences. Two Ramer-Douglas-Peucker reductions keep only points
 * that lie farther than a tolerance from the chord between kept neighbours. The recursive one
 * works on WKT points with longitude and latitude as planar x and y; the iterative one works on
 * vectors and returns kept indices. Chaikin cutting rounds corners, and a generic sliding-window
 * mean smooths any array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.GIS.WKT;

namespace CropRecordsPCL.Helper
{
    public static class Geometry
    {
        [Obsolete("Method is deprecated. Please use ApplyDouglasPeuckerPointReduction.")]
        public static List<WKTPoint> ApplyRamerDouglasPeuckerPolygonPointReduction(List<WKTPoint> pointList, double epsilon)
        {

            var  output = new List<WKTPoint>();

            int numSections = 10;
            // Splits the list into up to ten consecutive chunks of ceil(Count/10) points and
            // reduces each chunk alone, so every chunk keeps its own ends. For 25 points the step
            // is 3, giving eight chunks of 3 and one of 1. An empty list gives an empty result.
            int step= (int)Math.Ceiling((double)pointList.Count / numSections);

            int ctr = 0;
            for (int i = 0; i < numSections; i++)
            {
                var partialInput = new List<WKTPoint>();
                for (int j = 0; j < step; j++)
                {
                    if (ctr >= pointList.Count) { break;}
                    partialInput.Add(pointList[ctr]);
                    ctr++;
                }

                if (partialInput.Count == 0) { break; }

                var partialoutput = new List<WKTPoint>();
                ApplyRamerDouglasPeuckerLinePointReduction(partialInput, epsilon, partialoutput);
                foreach (var pt in partialoutput)
                {
                    output.Add(pt);
                }



            }


            return output;
        }

        public static void ApplyRamerDouglasPeuckerLinePointReduction(List<WKTPoint> pointList, double epsilon, List<WKTPoint> output)
        {
            // https://rosettacode.org/wiki/Ramer-Douglas-Peucker_line_simplification

            double maxDistance = 0;
            int indexFurthestAway = 0;

            // Finds the interior point farthest from the chord between the two ends. With fewer
            // than three points the loop is skipped and the distance stays 0, and an empty list
            // throws at pointList[0].
            for (int i = 1, end = pointList.Count - 1; i < end; i++)
            {
                double distance = GetPerpendicularDistance(pointList[i], pointList[0], pointList[end]);
                if (distance > maxDistance)
                {
                    indexFurthestAway = i ;
                    maxDistance = distance;
                }
            }


            // For (0,0),(1,1),(2,0) with epsilon 0.5, the middle point lies 1 from the chord. Both
            // halves are reduced, each keeping the split point as an end, and the left copy of
            // that point is dropped when they are joined, giving all three points.
            if (maxDistance > epsilon)
            {
                //recursively call douglasPeucker() on both sides


                var results1 = new List<WKTPoint>();
                var results2 = new List<WKTPoint>();

                var subsection = pointList.Take(indexFurthestAway + 1).ToList();

                ApplyRamerDouglasPeuckerLinePointReduction(subsection, epsilon, results1);


                    subsection = pointList.Skip(indexFurthestAway ).ToList();
                    ApplyRamerDouglasPeuckerLinePointReduction(subsection, epsilon, results2);

                //since we will not know whether it's the right branch or left branch, we concatenate both the results.
                output.AddRange(results1.Take(results1.Count-1));
                output.AddRange(results2);
            }
            else
            {
                //return just the first and last point.
                output.Clear();
                // This branch clears output before adding the ends, while the split branch only
                // appends, so earlier contents of the caller's list are lost here but kept there.
                output.Add(pointList[0]);
                output.Add(pointList[pointList.Count - 1]);
            }
        }

        /// <summary>
        /// Removes the part of the point's offset that runs along the unit line direction and
        /// returns the length of what is left. For the line (0,0)-(2,0) and the point (1,1), the
        /// direction is (1,0), the projection is 1 and the distance is 1. If the ends coincide, the
        /// result is the distance to the start.
        /// </summary>
        public static double GetPerpendicularDistance(WKTPoint pt, WKTPoint lineStart, WKTPoint lineEnd)
        {
           double dx = lineEnd.Longitude - lineStart.Longitude;
           double dy = lineEnd.Latitude - lineStart.Latitude;

           //Normalise
           double mag = Math.Sqrt(dx * dx + dy * dy);
           if (mag > 0.0)
           {
               dx /= mag; dy /= mag;
           }

            double pvx = pt.Longitude - lineStart.Longitude;
           double pvy = pt.Latitude - lineStart.Latitude;

            //Get dot product (project pv onto normalized direction)
            double pvdot = dx * pvx + dy * pvy;

           //Scale line direction vector and subtract it from pv
           double ax = pvx - pvdot * dx;
           double ay = pvy - pvdot * dy;

           return Math.Sqrt(ax * ax + ay * ay);
        }



        /// <summary>
        /// Each item becomes the mean of a window centred on it. The window's half-width is the
        /// smaller of sampleCount and the distance to the nearer end, so windows stay symmetric and
        /// shrink at the edges. With 10 items and sampleCount 5, item 2 averages items 0 to 4 and
        /// item 0 averages only itself. The sum starts at default(T), which add must accept.
        /// </summary>
        public static T[] Smooth<T>(this T[] items, Func<T, T, T> add, Func<T, int, T> divide, int sampleCount = 5)
        {
            T[] smoothedItems = new T[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                // sliding window - start {3, 4}, middle, and end {...., 345, 346}

                int l0 = i - sampleCount;
                l0 = Math.Max(0, l0);

                int l1 = i + sampleCount;
                l1 = Math.Min(items.Length - 1, l1);
                
                // built this because i was getting index out of bounds
                int maxSampleCount = Math.Min(i - l0, (l1 - i));

                int index = 0;
                T itemSum = default(T);
                for (int j = i - maxSampleCount; j <= i + maxSampleCount; j++)
                {
                    itemSum = add(itemSum, items[j]);
                    index++;
                }

                smoothedItems[i] = divide(itemSum, index);
            }

            return smoothedItems;
        }
        public static List<SRVectorD3> ApplyDouglasPeuckerPointReduction(List<SRVectorD3> points, double tolerance) {

            // Null and lists of fewer than five points come back as the same instance. Otherwise
            // the kept indices are sorted so the points keep their original order.
            if (points == null || points.Count < 5)
                return points;

            var includeThesePoints = DouglasPeuckerReductionGetPointsToKeep(points, tolerance);

            var newPoints = new List<SRVectorD3>();
            includeThesePoints.Sort();
            foreach (var index in includeThesePoints)
            {
                newPoints.Add(points[index]);
            }

            return newPoints;
        }

        public static List<int> DouglasPeuckerReductionGetPointsToKeep(List<SRVectorD3> points, double tolerance)
        {
            var firstPoint = 0;
            var lastPoint = points.Count - 1;
            var pointIndexsToKeep = new List<int>();

            // Add the first and last index to the keepers
            pointIndexsToKeep.Add(firstPoint);
            pointIndexsToKeep.Add(lastPoint);

            // The first and the last point cannot be the same
            while (lastPoint >= 0 && points[firstPoint].Equals(points[lastPoint]))
            {
                lastPoint--;
            }
            // Maps each open section's start index to its end index, and the sorted keys make the
            // leftmost section the next one examined. A section whose farthest point exceeds the
            // tolerance is split at that point into two sections; a section within the tolerance
            // is closed.
            var sortedStack = new SortedDictionary<int, int> { { firstPoint, lastPoint } };

            while (sortedStack.Count > 0)
            {
                var maxDistance = (double)0;
                var indexFarthest = 0;
                var rootSection = sortedStack.First();
                for (var i = rootSection.Key + 1; i < rootSection.Value; i++)
                {
                    var distance = GetPerpendicularDistance(points[rootSection.Key], points[rootSection.Value], points[i]);

                    if (distance > maxDistance)
                    {
                        maxDistance = distance;
                        indexFarthest = i;
                    }
                }

                if (maxDistance > tolerance)
                {
                    pointIndexsToKeep.Add(indexFarthest);

                    sortedStack[rootSection.Key] = indexFarthest;
                    sortedStack.Add(indexFarthest, rootSection.Value); // append
                }
                else
                {
                    sortedStack.Remove(rootSection.Key);
                }
            }

            return pointIndexsToKeep;
        }

        /// <summary>
        /// Returns the height of the triangle on the base Point1-Point2, using X and Y only: twice
        /// the shoelace area divided by the base length. For the base (0,0)-(4,0) and the point
        /// (2,3), the area is 6 and the height is 6/4*2 = 3.
        /// </summary>
        private static double GetPerpendicularDistance(SRVectorD3 Point1, SRVectorD3 Point2, SRVectorD3 Point)
        {
            //Area = |(1 / 2)(x1y2 + x2y3 + x3y1 - x2y1 - x3y2 - x1y3)|   *Area of triangle
            //Base = v((x1 - x2) ^ 2 + (y1 - y2) ^ 2)                     *Base of Triangle*
            //Area = .5*Base*H                                            *Solve for height
            //Height = Area/.5/Base
            double area = Math.Abs(0.5 * (Point1.X * Point2.Y + Point2.X * Point.Y + Point.X * Point1.Y - Point2.X * Point1.Y - Point.X * Point2.Y - Point1.X * Point.Y));
            double bottom = Math.Sqrt(Math.Pow(Point1.X - Point2.X, 2) + Math.Pow(Point1.Y - Point2.Y, 2));
            double height = area / bottom * 2;
            return height;
        }

        public static List<SRVectorD3> ApplyChaikinSmoothing(List<SRVectorD3> points, double tension)
        {
            // Unlike the reduction, null and short lists return null here rather than the input.
            if (points == null || points.Count < 5)
                return null;


            var minSmoothing = 0.05; // At a minimum, there should always be this much smoothing, even at slow velocities.
            var maxSmoothing = 0.45; // At a maximum, there should never be more than this much smoothing.

            // we want tension to scale the smoothing between those bounds.
            var cuttingDist = minSmoothing + (tension * (maxSmoothing - minSmoothing));

            // cuttingDist is 0.05 + 0.4*tension, so tension 0 gives 0.05, 0.5 gives 0.25 and 1
            // gives 0.45; tension is not clamped.
            var newPoint = new List<SRVectorD3>();

            var path = new List<SRVectorD3>();

            var originalPoints = new List<SRVectorD3>();

            originalPoints.AddRange(points);
            // The second-to-last point is placed in front as a lead-in segment, and the first cut
            // point is dropped afterwards, so n input points come back as 2n-1.
            originalPoints.Insert(0, points[points.Count - 2]);
            for (var i = 0; i < originalPoints.Count; i++)
            {
                path.Add(originalPoints[i]);
            }

            path = ApplyChaikinCuttingDistance(path, cuttingDist);

            for (var i = 1; i < path.Count; i++)
            {
                newPoint.Add(path[i]);
            }

            return newPoint;
        }

        public static List<SRVectorD3> ApplyChaikinCuttingDistance(List<SRVectorD3> points, double cuttingDist)
        {
            var path = new List<SRVectorD3>();

            for(var i = 0; i <= points.Count-2; i++)
            {
                // Each segment is replaced by two points at cuttingDist and 1-cuttingDist along
                // it, so with 0.25 the segment (0,0) to (4,0) gives (1,0) and (3,0). The original
                // points are not kept, and fewer than two points give an empty list.
                var cutUpperEndPoint = ((1-cuttingDist) * points[i]) + (cuttingDist * points[i+1]);
                var cutLowerEndPoint = (cuttingDist * points[i])+((1- cuttingDist)  * points[i+1]);

                path.Add(cutUpperEndPoint);
                path.Add(cutLowerEndPoint);
            }

            return path;
        }

    }
}

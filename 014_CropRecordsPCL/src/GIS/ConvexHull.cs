/*
 * Computes the 2D convex hull of a point set. Points are ordered by x, then y, through CompareTo.
 * CalcHull copies and sorts the input, then hands it to CalcHullGivenPreSorted. That method builds
 * a lower chain left to right and an upper chain right to left, and drops any point that is not a
 * strict left turn. The result runs counterclockwise from the smallest point, with no repeated
 * closing point and no collinear points.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.GIS;

public struct ConvexHullSimplePoint : IComparable<ConvexHullSimplePoint>
{
    public double x;
    public double y;

    public ConvexHullSimplePoint(double x, double y)
    {
        this.x = x;
        this.y = y;
    }

    /// <summary>
    /// Orders by x, then by y, which is the sort order CalcHullGivenPreSorted relies on; for
    /// example (1,5) sorts before (2,0), and (1,2) sorts before (1,5).
    /// </summary>
    public int CompareTo(ConvexHullSimplePoint otherPoint)
    {
        if (x < otherPoint.x)
        {
            return -1;
        }
        else if (x > otherPoint.x)
        {
            return 1;
        }

        // A and B have matching x values, so compare y
        if (y < otherPoint.y)
        {
            return -1;
        }
        else if (y > otherPoint.y)
        {
            return 1;
        }

        return 0; // A == B
    }
}

public sealed class ConvexHull
{
/*
An implementation of Andrew's monotone chain 2D convex hull algorithm.
Asymptotic complexity: O(n log n).
https://en.wikibooks.org/wiki/Algorithm_Implementation/Geometry/Convex_hull/Monotone_chain
*/
    public static IList<ConvexHullSimplePoint> CalcHull(IList<ConvexHullSimplePoint> points)
    {
        // Copying into a new list leaves the caller's list unsorted.
        var sortedList = new List<ConvexHullSimplePoint>(points);
        sortedList.Sort();
        return CalcHullGivenPreSorted(sortedList);
    }

    public static IList<ConvexHullSimplePoint> CalcHullGivenPreSorted(IList<ConvexHullSimplePoint> points)
    {
        // Zero or one point is its own hull, and a copy is returned so the caller never gets its
        // own list back.
        if (points.Count <= 1)
        {
            return new List<ConvexHullSimplePoint>(points);
        }
        // Build lower hull
        var lowerPoints = new List<ConvexHullSimplePoint>();
        foreach (ConvexHullSimplePoint p in points)
        {
            while (lowerPoints.Count >= 2)
            {
                ConvexHullSimplePoint q = lowerPoints[lowerPoints.Count - 1];
                ConvexHullSimplePoint r = lowerPoints[lowerPoints.Count - 2];
                // A cross product <= 0 means q does not make a strict left turn. Popping it on
                // equality also drops collinear points from the hull.
                if ((q.x - r.x) * (p.y - r.y) <= (q.y - r.y) * (p.x - r.x))
                {
                    lowerPoints.RemoveAt(lowerPoints.Count - 1);
                }
                else
                {
                    break;
                }
            }
            lowerPoints.Add(p);
        }
        // The last lower point is the rightmost point, which also starts the upper chain, so it is
        // removed to avoid listing it twice.
        lowerPoints.RemoveAt(lowerPoints.Count - 1);

        // Build upper hull
        var upperPoints = new List<ConvexHullSimplePoint>();
        for (int i = points.Count - 1; i >= 0; i--)
        {
            ConvexHullSimplePoint p = points[i];
            while (upperPoints.Count >= 2)
            {

                ConvexHullSimplePoint q = upperPoints[upperPoints.Count - 1];
                ConvexHullSimplePoint r = upperPoints[upperPoints.Count - 2];
                if ((q.x - r.x) * (p.y - r.y) <= (q.y - r.y) * (p.x - r.x))
                {
                    upperPoints.RemoveAt(upperPoints.Count - 1);
                }
                else
                {
                    break;
                }
            }
            upperPoints.Add(p);
        }
        // In the same way, the last upper point is the leftmost point, which is already first in
        // the lower chain.
        upperPoints.RemoveAt(upperPoints.Count - 1);
        // When every input point is identical, both chains shrink to the same single point: for
        // [(0,0),(0,0)], lower and upper are each [(0,0)], and skipping the join returns one point
        // instead of two.
        if (!(lowerPoints.Count == 1 && upperPoints.SequenceEqual(lowerPoints)))
        {
            lowerPoints.AddRange(upperPoints);
        }
        return lowerPoints;
    }
}

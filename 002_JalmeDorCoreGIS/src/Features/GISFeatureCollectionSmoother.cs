/*
 * Smooths zone outlines in three passes: Chaikin smoothing, then Douglas-Peucker vertex reduction,
 * then Chaikin again. Before each pass, GetPointUsage recounts how many ring edges start at each
 * vertex, with Z flattened to 0. Vertices counted more than twice, such as points where three
 * zones meet, are doubled during smoothing and never removed during reduction, so neighbouring
 * polygons stay joined at those points. Each pass builds new features and drops any feature whose
 * first attribute value is not a positive integer. The whole run reports failure if any pass keeps
 * no feature.
 */
using CropRecordsPCL;
using System;
using System.Collections.Generic;
using CropRecordsPCL.Helper;

namespace JalmeDor.Core.GIS.Features;

public static class GISFeatureCollectionSmoother
{
    public static bool TrySmoothFeatureCollection(GISFeatureCollection featureCollection, out GISFeatureCollection smoothedFeatureCollection)
    {
        // The out collection is assigned even on failure and may then hold a partial result, so
        // callers should use it only when true is returned.
        smoothedFeatureCollection = new GISFeatureCollection();
        smoothedFeatureCollection.AttributeNames = new List<string>(featureCollection.AttributeNames);

        bool isSuccess = false;

        var pointUsage = GetPointUsage(featureCollection);
        if (TryGetSmoothedFeatures(featureCollection, pointUsage, out var features))
        {
            smoothedFeatureCollection.FeatureList = features;

            // Usage must be recounted here because Chaikin smoothing creates new vertices that the
            // earlier dictionary has no keys for.
            pointUsage = GetPointUsage(smoothedFeatureCollection);
            var proposedPointsToRemove = DouglasPeuckerReductionGetProposedPointsToRemove(smoothedFeatureCollection, pointUsage);

            if (TryGetDouglasPeuckerReductionFeatures(smoothedFeatureCollection, pointUsage, proposedPointsToRemove, out features))
            {
                smoothedFeatureCollection.FeatureList = features;
                // Recounted again because reduction removed vertices and so changed the edge
                // counts.
                pointUsage = GetPointUsage(smoothedFeatureCollection);
                if (TryGetSmoothedFeatures(smoothedFeatureCollection, pointUsage, out features))
                {
                    smoothedFeatureCollection.FeatureList = features;
                    isSuccess = true;
                }
            }
        }
        return isSuccess;
    }

    // Apply changes from Douglas Peucker Reduction 
    private static GISFeature ApplyProposedDouglasPeuckerReduction(GISFeature feature, Dictionary<SRVectorD3, int> pointUsage, Dictionary<SRVectorD3, int> proposedPointsToRemove)
    {
        // Rebuilds each ring without the proposed vertices and sets Z to 0. The proposal set is
        // global, so a vertex proposed by one ring is also dropped from every other ring that
        // contains it, which keeps shared borders matching.
        var newFeature = new GISFeature();
        newFeature.Attribute = feature.Attribute;

        foreach (var polygon in feature.Polygons)
        {
            var newPolygon = new GISPolygon();
            var points = new List<SRVectorD3>();
            foreach (var point in polygon.Points)
            {
                if (!proposedPointsToRemove.ContainsKey(point) || pointUsage[point] > 2)
                {
                    points.Add(point);
                    newPolygon.Points.Add(new SRVectorD3(point.X, point.Y, 0));
                }
            }
            // Re-closes the ring when its first kept vertex was removed. For example, with ring
            // A,B,C,D,A and A removed, both copies of A go and B,C,D is re-closed to B,C,D,B.
            if (points[0] != points[points.Count - 1])
            {
                newPolygon.Points.Add(new SRVectorD3(points[0].X, points[0].Y, 0));
            }
            newFeature.Polygons.Add(newPolygon);
        }
        return newFeature;
    }

    // Do Douglas Peucker calculation to see points that could be removed from a feature
    private static HashSet<SRVectorD3> DouglasPeuckerReductionGetPointsToRemove(List<SRVectorD3> points, double tolerance)
    {
        // Returns the complement of the kept indices, as values rather than positions. For
        // example, A,B,C,D,A with kept indices {0,2,4} gives {A,B,C,D} minus {A,C}, which is
        // {B,D}. A value that sits at both a kept and an unkept index, such as the closing vertex,
        // is not removed.
        var pointsToKeep = Geometry.DouglasPeuckerReductionGetPointsToKeep(points, tolerance);
        var pointsToRemove = new HashSet<SRVectorD3>();

        foreach (var point in points)
        {
            pointsToRemove.Add(point);
        }

        foreach (var index in pointsToKeep)
        {
            if (pointsToRemove.Contains(points[index]))
            {
                pointsToRemove.Remove(points[index]);
            }
        }

        return pointsToRemove;
    }

    // Propose changes to the feature collection using Douglas Peucker Reduction        
    private static Dictionary<SRVectorD3, int> DouglasPeuckerReductionGetProposedPointsToRemove(GISFeatureCollection featureCollection, Dictionary<SRVectorD3, int> pointUsage)
    {
        // Runs Douglas-Peucker on each ring with a tolerance of 0.000001 in coordinate units. Only
        // vertices used at most twice are proposed, and each value counts how many rings proposed
        // that vertex.
        var proposedPointsToRemove = new Dictionary<SRVectorD3, int>();
        foreach (var feature in featureCollection.FeatureList)
        {
            foreach (var polygon in feature.Polygons)
            {
                List<SRVectorD3> points = new List<SRVectorD3>();
                foreach (var point in polygon.Points)
                {
                    points.Add(point);
                }

                foreach (var point in DouglasPeuckerReductionGetPointsToRemove(points, .000001))
                {
                    if (pointUsage[point] <= 2)
                    {
                        if (!proposedPointsToRemove.ContainsKey(point))
                        { 
                            proposedPointsToRemove.Add(point, 0);
                        }
                        proposedPointsToRemove[point] = proposedPointsToRemove[point] + 1;
                    }
                }
            }
        }
        return proposedPointsToRemove;
    }

    // Get points used to create the feature collection polygons
    private static Dictionary<SRVectorD3, int> GetPointUsage(GISFeatureCollection featureCollection)
    {
        // Skipping each ring's closing point stops it from being counted twice. With this rule,
        // ring A,B,C,A gives A:1, B:1 and C:1. A vertex on the border of two zones reaches 2, and
        // a vertex where three zones meet reaches 3.
        var pointUsage = new Dictionary<SRVectorD3, int>();

        foreach (var feature in featureCollection.FeatureList)
        {
            foreach (var polygon in feature.Polygons)
            {
                for (int i = 0; i < polygon.Points.Count - 1; i++) //  don't count last point in line as being used 
                {
                    var point = polygon.Points[i];
                    point.Z = 0;
                    if (!pointUsage.ContainsKey(point))
                    {
                        pointUsage.Add(point, 0);
                    }
                    pointUsage[point] = pointUsage[point] + 1;
                }
            }
        }
        return pointUsage;
    }

    // Use Chakin smoothing to smooth features
    private static GISFeature SmoothFeature(GISFeature feature, Dictionary<SRVectorD3, int> pointUsage)
    {
        // Looks up every vertex in the usage dictionary, including the closing point, which
        // matches its first point's key.
        var newFeature = new GISFeature();
        newFeature.Attribute = feature.Attribute;

        foreach (var polygon in feature.Polygons)
        {
            var points = new List<SRVectorD3>();  
            foreach (var point in polygon.Points)
            {
                var flatpoint = point;
                flatpoint.Z = 0;
                points.Add(flatpoint);
                if (pointUsage[flatpoint] > 2)
                {
                    points.Add(flatpoint);  // If point is used by more than 2 lines add point TWICE so smoothing does not smooth this point.
                }
            }
            // Rings of five or fewer points are copied unsmoothed. For example, a closed
            // four-corner ring has 5 points and stays square unless one of its corners was
            // doubled.
            if (points.Count > 5)
            {
                points = Geometry.ApplyChaikinSmoothing(points, 1.0);
            }
            var newPolygon = new GISPolygon();
            foreach (var point in points)
            {
                newPolygon.Points.Add(new SRVectorD3(point.X, point.Y, 0));
            }
            newFeature.Polygons.Add(newPolygon);
        }
        return newFeature;
    }

    private static bool TryGetDouglasPeuckerReductionFeatures(GISFeatureCollection featureCollection, Dictionary<SRVectorD3, int> pointUsage, Dictionary<SRVectorD3, int> proposedPointsToRemove, out List<GISFeature> smoothedFeatures)
    {
        // A feature is kept only if its first attribute value parses as an integer greater than 0,
        // so zone 0 and non-numeric ids are dropped. The method returns true if at least one
        // feature is kept.
        smoothedFeatures = new List<GISFeature>();

        bool isSuccess = false;
        foreach (var feature in featureCollection.FeatureList)
        {
            var newFeature = ApplyProposedDouglasPeuckerReduction(feature, pointUsage, proposedPointsToRemove);

            if (newFeature != null)
            {
                if (int.TryParse(newFeature.Attribute.GetValues()[0].ToString(), out var zoneId) && zoneId > 0)
                {
                    smoothedFeatures.Add(newFeature);
                    isSuccess = true;
                }
            }
        }
        return isSuccess;
    }

    private static bool TryGetSmoothedFeatures(GISFeatureCollection featureCollection, Dictionary<SRVectorD3, int> pointUsage, out List<GISFeature> smoothedFeatures)
    {
        // This uses the same positive-zone-id filter and success rule as the reduction pass.
        smoothedFeatures = new List<GISFeature>();

        bool isSuccess = false;
        foreach (var feature in featureCollection.FeatureList)
        {
            var newFeature = SmoothFeature(feature, pointUsage);
            if (newFeature != null)
            {
                if (int.TryParse(newFeature.Attribute.GetValues()[0].ToString(), out var zoneId) && zoneId > 0)
                {
                    smoothedFeatures.Add(newFeature);
                    isSuccess = true;
                }
            }
        }

        return isSuccess;
    }
}

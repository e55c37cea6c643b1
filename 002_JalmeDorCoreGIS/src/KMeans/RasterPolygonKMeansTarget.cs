/*
 * A value type describing one raster polygon to split by k-means. It holds the polygon's key, its
 * inclusive cell bounds, a seed coordinate inside it for flood filling, and the number of clusters
 * to make. Equality compares all four fields, and the hash combines the same four fields, so equal
 * targets hash alike.
 */
using CropRecordsPCL;
using NetTopologySuite.Geometries;
using JalmeDor.Core.GIS.KMeans;
using System;
using System.Collections.Generic;

namespace JalmeDor.Core.GIS.KMeans;

public struct RasterPolygonKMeansTarget<T>
    where T : struct, System.IEquatable<T>, Contracts.IBoundedSentinelValue<T>
{
    public T PolygonKey;
    public CRBoundsPoint Bounds;
    /// <summary>
    /// The seed's X and Y are truncated to column and row before flood filling, so the truncated
    /// cell must lie inside the polygon.
    /// </summary>
    public Coordinate PointInPolygon;
    public int ClusterCount;

    public RasterPolygonKMeansTarget(
        T polygonKey,
        CRBoundsPoint bounds,
        Coordinate pointInPolygon,
        int clusterCount)
    {
        this.PolygonKey = polygonKey;
        this.Bounds = bounds;
        this.PointInPolygon = pointInPolygon;
        this.ClusterCount = clusterCount;
    }

    public override bool Equals(object obj)
    {
        return obj is RasterPolygonKMeansTarget<T> target &&
               this.PolygonKey.Equals(target.PolygonKey) &&
               EqualityComparer<CRBoundsPoint>.Default.Equals(this.Bounds, target.Bounds) &&
               EqualityComparer<Coordinate>.Default.Equals(this.PointInPolygon, target.PointInPolygon) &&
               this.ClusterCount == target.ClusterCount;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(this.PolygonKey, this.Bounds, this.PointInPolygon, this.ClusterCount);
    }
}

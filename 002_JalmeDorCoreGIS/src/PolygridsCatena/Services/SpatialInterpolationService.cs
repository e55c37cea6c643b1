/*
 * Turns scattered valued points into either a regular grid or single-location estimates.
 * InterpolateWithRBF and InterpolateWithIDW each build a gridSize×gridSize array over the points'
 * bounding box and return it with the axis coordinates and the sample value range; RBF falls back
 * to IDW when its linear solve throws. InterpolatePointValue estimates one location from a
 * Delaunay triangulation, uses helpers for the inside-triangle test and for extrapolation outside
 * the mesh, and falls back to the nearest point on any exception. GetNearestNeighbors picks the
 * points to feed these methods: a landform's own points when it has at least three, otherwise
 * points from the landforms whose weighted elevation, profile and plan are closest. The service
 * keeps no state between calls.
 */
using CropRecordsPCL.GIS;
using MathNet.Numerics.Interpolation;
using NetTopologySuite.Geometries;
using JalmeDor.Core.GIS.Models;
using JalmeDor.Core.GIS.PolygridsCatena.Models;

namespace JalmeDor.Core.GIS.PolygridsCatena.Services
{
    /// <summary>
    /// Spatial interpolation and data point selection service.
    /// </summary>
    public class SpatialInterpolationService
    {
        /// <summary>
        /// Performs Radial Basis Function (RBF) interpolation with a multiquadric kernel.
        /// </summary>
        public InterpolationResult InterpolateWithRBF(List<PointData> points, int gridSize = 400, double smoothing = 0.001)
        {
            // RBF requires at least three samples; fewer throw instead of falling back to IDW.
            if (points.Count < 3)
                throw new ArgumentException("Need at least 3 points for interpolation");

            // Calculate bounds with 2% padding
            double minX = points.Min(p => p.X);
            double maxX = points.Max(p => p.X);
            double minY = points.Min(p => p.Y);
            double maxY = points.Max(p => p.Y);

            // Each axis is widened by 2% of its span on both sides, so nodes reach slightly past
            // the outermost samples; e.g. X from 1000 to 2000 becomes 980 to 2020. A zero span
            // (all samples on one X or Y) adds no padding, and every node on that axis shares one
            // coordinate.
            double paddingPercent = 0.02;
            double xRange = maxX - minX;
            double yRange = maxY - minY;
            double paddingX = xRange * paddingPercent;
            double paddingY = yRange * paddingPercent;

            minX -= paddingX;
            maxX += paddingX;
            minY -= paddingY;
            maxY += paddingY;

            // Create grid
            double[] gridX = MathNet.Numerics.Generate.LinearSpaced(gridSize, minX, maxX);
            double[] gridY = MathNet.Numerics.Generate.LinearSpaced(gridSize, minY, maxY);

            // values[i, j] holds the estimate at (gridX[i], gridY[j]), so the first index runs
            // along X. minValue and maxValue are the sample extremes, used for clamping and
            // returned to the caller.
            var values = new double[gridSize, gridSize];
            double minValue = points.Min(p => p.Value);
            double maxValue = points.Max(p => p.Value);

            // RBF interpolation using multiquadric kernel
            int nPoints = points.Count;
            // A is the n×n kernel matrix between samples and b holds their values; solving A·w = b
            // gives weights that reproduce each sample up to the smoothing term. The matrix alone
            // grows with the square of the sample count.
            var A = MathNet.Numerics.LinearAlgebra.Matrix<double>.Build.Dense(nPoints, nPoints);
            var b = MathNet.Numerics.LinearAlgebra.Vector<double>.Build.Dense(nPoints);

            // Shape parameter for the multiquadric kernel
            double epsilon = Math.Sqrt((maxX - minX) * (maxY - minY)) / (10 * Math.Sqrt(nPoints));

            // Entries use the same kernel as the grid evaluation below, so weights and evaluation
            // agree; a diagonal entry is sqrt(0 + ε²) = ε plus smoothing. ε is the square root of
            // the padded box area over 10·√n, e.g. a 100×100 box with 25 samples gives ε = 100 /
            // 50 = 2.
            for (int i = 0; i < nPoints; i++)
            {
                b[i] = points[i].Value;
                for (int j = 0; j < nPoints; j++)
                {
                    double dx = points[i].X - points[j].X;
                    double dy = points[i].Y - points[j].Y;
                    double r = Math.Sqrt(dx * dx + dy * dy);

                    // Multiquadric kernel: sqrt(r^2 + epsilon^2)
                    A[i, j] = Math.Sqrt(r * r + epsilon * epsilon);

                    // Add smoothing on diagonal
                    if (i == j)
                        A[i, j] += smoothing;
                }
            }

            // Solve for weights
            MathNet.Numerics.LinearAlgebra.Vector<double> weights;
            // Any exception from Solve yields an IDW result instead; that result uses IDW's own
            // unpadded bounds and its default power of 2, so its axes differ from the RBF ones.
            try
            {
                weights = A.Solve(b);
            }
            catch
            {
                // If solve fails, fall back to inverse distance weighted
                return InterpolateWithIDW(points, gridSize);
            }

            // Evaluate interpolation at each grid point
            for (int i = 0; i < gridSize; i++)
            {
                for (int j = 0; j < gridSize; j++)
                {
                    double x = gridX[i];
                    double y = gridY[j];

                    // The weighted sum can overshoot the samples between or beyond them, so it is
                    // clamped to [minValue, maxValue] before being stored.
                    double interpolatedValue = 0.0;
                    // Every node sums weight × kernel over all samples, so the full grid costs
                    // gridSize² × n kernel evaluations (160,000 × n at the default 400).
                    for (int k = 0; k < nPoints; k++)
                    {
                        double dx = x - points[k].X;
                        double dy = y - points[k].Y;
                        double r = Math.Sqrt(dx * dx + dy * dy);
                        double kernel = Math.Sqrt(r * r + epsilon * epsilon);
                        interpolatedValue += weights[k] * kernel;
                    }

                    // Clamp to reasonable range
                    values[i, j] = Math.Max(minValue, Math.Min(maxValue, interpolatedValue));
                }
            }

            return new InterpolationResult
            {
                Values = values,
                GridX = gridX,
                GridY = gridY,
                MinValue = minValue,
                MaxValue = maxValue
            };
        }

        /// <summary>
        /// Performs Inverse Distance Weighted (IDW) interpolation.
        /// </summary>
        public InterpolationResult InterpolateWithIDW(List<PointData> points, int gridSize = 400, double power = 2.0)
        {
            // Only an empty list throws; a single sample gives a grid whose nodes all sit on that
            // point and take its value.
            if (points.Count == 0)
                throw new ArgumentException("No points provided for interpolation");

            // Calculate bounds
            double minX = points.Min(p => p.X);
            // Unlike RBF, the grid spans the exact bounding box with no padding, so edge nodes lie
            // on the outermost sample coordinates.
            double maxX = points.Max(p => p.X);
            double minY = points.Min(p => p.Y);
            double maxY = points.Max(p => p.Y);

            // Create grid
            double[] gridX = MathNet.Numerics.Generate.LinearSpaced(gridSize, minX, maxX);
            double[] gridY = MathNet.Numerics.Generate.LinearSpaced(gridSize, minY, maxY);

            var values = new double[gridSize, gridSize];
            double minValue = points.Min(p => p.Value);
            double maxValue = points.Max(p => p.Value);

            // IDW interpolation
            for (int i = 0; i < gridSize; i++)
            {
                for (int j = 0; j < gridSize; j++)
                {
                    double x = gridX[i];
                    double y = gridY[j];

                    double weightedSum = 0;
                    double weightSum = 0;
                    bool exactMatch = false;

                    // A node within 1e-10 of a sample copies that sample's value and stops
                    // scanning, so the first such sample in list order wins. Otherwise weight =
                    // 1/distance^power; with power 2, a value of 10 at distance 1 and 20 at
                    // distance 2 give weights 1 and 0.25, so (10 + 5) / 1.25 = 12.
                    foreach (var point in points)
                    {
                        double distance = Math.Sqrt(Math.Pow(x - point.X, 2) + Math.Pow(y - point.Y, 2));

                        // Avoid very small distances (exact point)
                        if (distance < 1e-10)
                        {
                            values[i, j] = point.Value;
                            exactMatch = true;
                            break;
                        }

                        double weight = 1.0 / Math.Pow(distance, power);
                        weightedSum += weight * point.Value;
                        weightSum += weight;
                    }

                    // Guards the division when the weight total is zero, in which case the node
                    // gets 0.
                    if (!exactMatch)
                        values[i, j] = weightSum > 0 ? weightedSum / weightSum : 0;
                }
            }

            return new InterpolationResult
            {
                Values = values,
                GridX = gridX,
                GridY = gridY,
                MinValue = minValue,
                MaxValue = maxValue
            };
        }

        /// <summary>
        /// Evaluates catena value at a specific easting/northing using TIN interpolation.
        /// </summary>
        public double InterpolatePointValue(
            List<PointData> referencePoints,
            double x,
            double y)
        {
            // Small inputs bypass triangulation: no samples give 0.0 and one sample gives its
            // value everywhere.
            if (referencePoints.Count == 0)
                return 0.0;

            if (referencePoints.Count == 1)
                return referencePoints[0].Value;

            // With two samples each value is weighted by the other sample's distance; d1 = 1, d2 =
            // 3 with values 10 and 20 gives (10·3 + 20·1) / 4 = 12.5. The negated test also
            // catches a NaN total and returns the first value.
            if (referencePoints.Count == 2)
            {
                var p1 = referencePoints[0];
                var p2 = referencePoints[1];
                double d1 = Math.Sqrt(Math.Pow(x - p1.X, 2) + Math.Pow(y - p1.Y, 2));
                double d2 = Math.Sqrt(Math.Pow(x - p2.X, 2) + Math.Pow(y - p2.Y, 2));
                double totalDist = d1 + d2;
                if (!(totalDist > 1e-10))
                    return p1.Value;
                return (p1.Value * d2 + p2.Value * d1) / totalDist;
            }

            // The try covers mesh construction and the triangle search; any exception drops to the
            // nearest-sample fallback in the catch.
            try
            {
                // Create lookup points for TIN creation
                var lookupPoints = referencePoints.Select(p => new WorkingNorthingEastingLookupPoint
                {
                    easting = p.X,
                    northing = p.Y,
                    value = p.Value
                }).ToList();

                // Get TIN mesh
                var mesh = DelaunayTriangleMeshCalculator.CalcDelaunayTriangleMesh(lookupPoints);

                // Try to find which triangle contains the point
                foreach (var triangle in mesh.Triangles)
                {
                    // Get triangle vertices
                    var v0 = triangle.GetVertex(0);
                    // Triangles are scanned in mesh order and the first that contains the point is
                    // used. The containment test includes edges, so a point on a shared edge takes
                    // the earlier triangle, which under linear interpolation gives the same value
                    // along that edge.
                    var v1 = triangle.GetVertex(1);
                    var v2 = triangle.GetVertex(2);

                    // Check if point is in triangle
                    if (IsPointInTriangle(x, y, v0, v1, v2))
                    {
                        // Barycentric interpolation
                        double x0 = v0.X;
                        double y0 = v0.Y;
                        double x1 = v1.X;
                        double y1 = v1.Y;
                        double x2 = v2.X;
                        double y2 = v2.Y;

                        // u and v are the point's coordinates along edges v0→v1 and v0→v2, found
                        // by solving the 2×2 Gram system of those edge vectors, and w = 1 − u − v
                        // belongs to v0. E.g. in triangle (0,0), (1,0), (0,1) the point (0.25,
                        // 0.25) gives u = v = 0.25 and w = 0.5.
                        double dx = x1 - x0;
                        double dy = y1 - y0;
                        double px = x2 - x0;
                        double py = y2 - y0;
                        double dp = dx * dx + dy * dy;
                        double dot = dx * px + dy * py;
                        double pp = px * px + py * py;
                        double dpx = x - x0;
                        double dpy = y - y0;

                        double denom = dp * pp - dot * dot;
                        double u = (pp * (dpx * dx + dpy * dy) - dot * (dpx * px + dpy * py)) / denom;
                        double v = (dp * (dpx * px + dpy * py) - dot * (dpx * dx + dpy * dy)) / denom;
                        double w = 1 - u - v;

                        // Get values at triangle vertices
                        double val0 = lookupPoints.FirstOrDefault(p =>
                            Math.Abs(p.easting - x0) < 1e-8 && Math.Abs(p.northing - y0) < 1e-8)?.value ?? 0.0;
                        double val1 = lookupPoints.FirstOrDefault(p =>
                            Math.Abs(p.easting - x1) < 1e-8 && Math.Abs(p.northing - y1) < 1e-8)?.value ?? 0.0;
                        double val2 = lookupPoints.FirstOrDefault(p =>
                            Math.Abs(p.easting - x2) < 1e-8 && Math.Abs(p.northing - y2) < 1e-8)?.value ?? 0.0;

                        // Each vertex value comes from matching its coordinates to an input point
                        // within 1e-8; duplicate positions resolve to the first such point, and a
                        // vertex with no match counts as 0.0.
                        return w * val0 + u * val1 + v * val2;
                    }
                }

                // If not in any triangle, extrapolate from the nearest points
                return EdgeExtrapolate(x, y, referencePoints);
            }
            catch
            {
                // Fall back to the value of the nearest reference point
                double nearestDistance = double.MaxValue;
                double nearestValue = 0.0;
                // Nearest sample by Euclidean distance; ties keep the earlier point because the
                // comparison is strict.
                foreach (var point in referencePoints)
                {
                    double distance = Math.Sqrt(Math.Pow(x - point.X, 2) + Math.Pow(y - point.Y, 2));
                    if (distance < nearestDistance)
                    {
                        nearestDistance = distance;
                        nearestValue = point.Value;
                    }
                }
                return nearestValue;
            }
        }

        /// <summary>
        /// Determines if a point is inside a triangle using barycentric coordinates.
        /// </summary>
        private bool IsPointInTriangle(double px, double py,
            TriangleNet.Geometry.Vertex v0, TriangleNet.Geometry.Vertex v1, TriangleNet.Geometry.Vertex v2)
        {
            // d is twice the signed area of the triangle, and d1 and d2 are the unnormalized
            // barycentric weights of v0 and v1 measured from v2. The point is inside when d1, d2
            // and the remainder d − d1 − d2 all share d's sign, and points on edges or corners
            // count as inside.
            double dpx = px - v2.X;
            double dpy = py - v2.Y;
            double dx21 = v2.X - v1.X;
            double dy12 = v1.Y - v2.Y;
            double d = dy12 * (v0.X - v2.X) + dx21 * (v0.Y - v2.Y);
            double d1 = dy12 * dpx + dx21 * dpy;
            double d2 = (v2.Y - v0.Y) * dpx + (v0.X - v2.X) * dpy;

            // Sign of the determinant depends on the triangle orientation
            if (d < 0)
                return d1 <= 0 && d2 <= 0 && d1 + d2 >= d;
            else
                return d1 >= 0 && d2 >= 0 && d1 + d2 <= d;
        }

        /// <summary>
        /// Performs extrapolation for points outside the TIN triangulation using edge-based interpolation.
        /// </summary>
        private double EdgeExtrapolate(double px, double py, List<PointData> points)
        {
            // Find the two nearest points (should be along the boundary)
            var nearestPoints = points
                .OrderBy(p => Math.Sqrt((p.X - px) * (p.X - px) + (p.Y - py) * (p.Y - py)))
                .Take(2)
                .ToList();

            // Take(2) gives a single item only when one point is passed; InterpolatePointValue
            // calls this only with three or more.
            if (nearestPoints.Count == 1)
                return nearestPoints[0].Value;

            // Get the two points
            var p1 = nearestPoints[0];
            var p2 = nearestPoints[1];

            // Calculate distances to each point
            double d1 = Math.Sqrt((p1.X - px) * (p1.X - px) + (p1.Y - py) * (p1.Y - py));
            double d2 = Math.Sqrt((p2.X - px) * (p2.X - px) + (p2.Y - py) * (p2.Y - py));

            // Inverse distance weighting for extrapolation
            double w1 = 1.0 / (d1 + 0.000001);
            double w2 = 1.0 / (d2 + 0.000001);

            // Weights are 1/(d + 1e-6), plain inverse distance with no power, and the offset keeps
            // them finite at zero distance. Distances 1 and 3 to values 10 and 20 give (10 + 20/3)
            // / (1 + 1/3) = 12.5. The result is a weighted mean, so it always lies between the two
            // values.
            return (p1.Value * w1 + p2.Value * w2) / (w1 + w2);
        }

        /// <summary>
        /// Simple Delaunay triangle structure.
        /// </summary>
        public class Triangle
        {
            /// <summary>
            /// Three vertex indices; the constructor replaces this initial triple with the given
            /// ones.
            /// </summary>
            public int[] Vertices { get; set; } = new int[3];

            public Triangle(int v1, int v2, int v3)
            {
                Vertices = new[] { v1, v2, v3 };
            }
        }

        /// <summary>
        /// 2D point.
        /// </summary>
        public class Point2D
        {
            public double X { get; set; }
            public double Y { get; set; }

            public Point2D(double x, double y)
            {
                X = x;
                Y = y;
            }
        }
        /// <summary>
        /// Gets suitable neighboring points, choosing landforms by similarity of their metadata.
        /// </summary>
        public (List<PointData> points, double estimatedValue) GetNearestNeighbors(
            List<PointData> allPoints,
            string targetLandform,
            Dictionary<string, LandformData> landformData)
        {
            // Check if landform has actual data (≥3 points)
            var distinctLandforms = allPoints.Select(p => p.Landform).Distinct().ToList();

            // A landform that has at least three sample points is served from its own points
            // alone, with their mean as the estimate, and metadata is not consulted. With fewer
            // points it goes on to the similarity search, where, if it has metadata, it ranks
            // first at distance zero.
            if (distinctLandforms.Contains(targetLandform))
            {
                // Landform exists and has data - use only its data points
                var landformPoints = allPoints.Where(p => p.Landform == targetLandform).ToList();
                if (landformPoints.Count >= 3)
                {
                    var estimatedValue = landformPoints.Average(p => p.Value);
                    return (landformPoints, estimatedValue);
                }

                // If landform has <3 points, fall back to nearest neighbors algorithm
                Console.WriteLine($"⚠️ Landform '{targetLandform}' has only {landformPoints.Count} points (< 3 required). Using nearest neighbors.");
            }

            // Validate metadata for target landform
            if (!landformData.ContainsKey(targetLandform))
                throw new ArgumentException($"Unknown landform '{targetLandform}' not found in metadata.");

            // Weights for elevation, profile and plan; validate target landform order
            var orders = new[] { 3.0, 2.0, 1.5 };
            // The target must appear in both the landformData dictionary and LandformCodes.All, or
            // the call throws. The orders array weights elevation, profile and plan by 3, 2 and
            // 1.5 before distances are taken.
            if (!JalmeDor.Core.GIS.Models.Identifiers.LandformCodes.All.Contains(targetLandform))
                throw new ArgumentException($"Unknown landform '{targetLandform}' not found in landform order.");

            var targetData = landformData[targetLandform];
            var targetScaled = new double[] {
                targetData.Elevation * orders[0],
                targetData.Profile * orders[1],
                targetData.Plan * orders[2]
            };

            // Calculate distances from all sample data
            var distances = new List<(string index, double dist)>();

            // Only landforms that have samples and metadata are ranked, by Euclidean distance over
            // the weighted triple. Target (10, 0.2, 0.1) against candidate (12, 0.1, 0.1) scales
            // to differences (6, 0.2, 0), distance ≈ 6.003, so elevation dominates unless profile
            // and plan differ widely.
            foreach (var code in distinctLandforms)
            {
                if (!landformData.ContainsKey(code)) continue;

                var data = landformData[code];
                var scaled = new double[] {
                    data.Elevation * orders[0],
                    data.Profile * orders[1],
                    data.Plan * orders[2]
                };

                double dist = Math.Sqrt(
                    Math.Pow(scaled[0] - targetScaled[0], 2) +
                    Math.Pow(scaled[1] - targetScaled[1], 2) +
                    Math.Pow(scaled[2] - targetScaled[2], 2)
                );

                distances.Add((code, dist));
            }

            // Throws when no sampled landform has metadata. Otherwise the three closest are kept
            // (fewer if fewer exist), with ties in list order because OrderBy is stable. Every
            // point from those landforms is returned, and the estimate is the mean over all of
            // them, so landforms with more samples carry more weight.
            if (!distances.Any())
                throw new ArgumentException("No sample data available for interpolation.");

            // Get top 3 nearest landforms by metadata distance
            var nearestLandforms = distances
                .OrderBy(d => d.dist)
                .Take(3)
                .Select(d => d.index)
                .ToList();

            // Collect data points from those landforms
            var completedData = allPoints.Where(p => nearestLandforms.Contains(p.Landform)).ToList();

            // Estimate the landform's value as average of the 3 nearest landforms
            var estimatedLandformValue = completedData.Average(p => p.Value);

            // Return all data points from nearest landforms
            return (completedData, estimatedLandformValue);
        }
    }
}

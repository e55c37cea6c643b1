/*
 * Finds the triangle of a TriangleNet mesh around a query point and returns its three corners as
 * (x1, y1, x2, y2, x3, y3). Both search methods scan every vertex for the nearest one, then test
 * only the triangles that use that vertex with a strict inside test. If none of them contains the
 * point, they return the adjacent triangle whose corners have the smallest summed distance to it.
 * The first method walks mesh.Triangles on each call; the second reads a vertex-to-triangles
 * dictionary that PreprocessMesh must build from the same mesh beforehand.
 */
using TriangleNet;
using TriangleNet.Geometry;
using TriangleNet.Topology;

namespace CropRecordsPCL.GIS;

public class MeshTriangleFinder
{
    /// <summary>
    /// Only triangles at the nearest vertex are tested, so a point that lies on an edge, or in a
    /// triangle that does not use that vertex, reaches the fallback below.
    /// </summary>
    public static (double, double, double, double, double, double) FindTriangleThatContains(Mesh mesh, double xPosition, double yPosition)
    {
        double shortestDistance = double.MaxValue;
        double distance = double.MaxValue;
        int index = -1;
        int count = mesh.vertices.Count;
        for (int i = 0; i < count; i++)
        {
            var vertex = mesh.vertices[i];
            distance = EuclideanDistance(vertex.X, vertex.Y, xPosition, yPosition);
            if (distance < shortestDistance)
            {
                shortestDistance = distance;
                // Stores the vertex ID rather than the loop index, because triangles are matched
                // by their vertices' IDs.
                index = vertex.ID;
            }
        }
        foreach (Triangle triangle in mesh.Triangles)
        {
            if (triangle.vertices[0].ID == index || triangle.vertices[1].ID == index || triangle.vertices[2].ID == index)
            {
                var point1 = new Point();
                var point2 = new Point();
                var point3 = new Point();
                point1.X = triangle.vertices[0].x;
                point1.Y = triangle.vertices[0].y;
                point2.X = triangle.vertices[1].x;
                point2.Y = triangle.vertices[1].y;
                point3.X = triangle.vertices[2].x;
                point3.Y = triangle.vertices[2].y;
                var p = new Point();
                p.X = xPosition;
                p.Y = yPosition;

                if (IsPointInsideTriangle(point1, point2, point3, p))
                {
                    return (point1.X, point1.Y, point2.X, point2.Y, point3.X, point3.Y);
                }
            }
        }

        // If we did not find the triangle that contains the point, 
        // find the triangle that has a shortest distance to this point.
        var shortestDistanceFromPoint = double.MaxValue;

        // Store the found point outside of the loop
        var point1ToReturn = new Point();
        var point2ToReturn = new Point();
        var point3ToReturn = new Point();
        // Fallback: among the triangles at the nearest vertex, keep the one with the smallest sum
        // of corner distances. If no triangle uses that vertex, the initial Point objects are
        // returned unchanged.
        foreach (Triangle triangle in mesh.Triangles)
        {
            if (triangle.vertices[0].ID == index || triangle.vertices[1].ID == index || triangle.vertices[2].ID == index)
            {
                var point1 = new Point();
                var point2 = new Point();
                var point3 = new Point();
                point1.X = triangle.vertices[0].x;
                point1.Y = triangle.vertices[0].y;
                point2.X = triangle.vertices[1].x;
                point2.Y = triangle.vertices[1].y;
                point3.X = triangle.vertices[2].x;
                point3.Y = triangle.vertices[2].y;

                var distance1 = EuclideanDistance(point1.X, point1.Y, xPosition, yPosition);
                var distance2 = EuclideanDistance(point2.X, point2.Y, xPosition, yPosition);
                var distance3 = EuclideanDistance(point3.X, point3.Y, xPosition, yPosition);
                var distanceFromPoint = distance1 + distance2 + distance3;
                if (distanceFromPoint < shortestDistanceFromPoint)
                {
                    point1ToReturn = point1;
                    point2ToReturn = point2;
                    point3ToReturn = point3;
                    shortestDistanceFromPoint = distanceFromPoint;
                }
            }
        }

        return (point1ToReturn.X, point1ToReturn.Y, 
            point2ToReturn.X, point2ToReturn.Y,
            point3ToReturn.X, point3ToReturn.Y);

    }


    /// <summary>
    /// This method pre-processes the mesh so that we can make a dictionary.  The point of the dictionary
    /// is to look up a Triangle mesh when we know the ID of a point that is part of the mesh.  The point
    /// of this method is to optimize the FindTriangleThatContainsParallel method.
    /// </summary>
    /// <param name="mesh"></param>
    /// <returns></returns>
    public static Dictionary<int, List<Triangle>> PreprocessMesh(Mesh mesh)
    {
        var vertexToTriangles = new Dictionary<int, List<Triangle>>();
        foreach (var triangle in mesh.Triangles)
        {
            for (var i = 0; i < 3; i++)
            {
                var vertexId = triangle.vertices[i].ID;
                // Each triangle is listed under all three of its vertex IDs, so a lookup by any
                // corner finds it.
                if (!vertexToTriangles.ContainsKey(vertexId))
                {
                    vertexToTriangles[vertexId] = new List<Triangle>();
                }

                vertexToTriangles[vertexId].Add(triangle);
            }
        }

        return vertexToTriangles;
    }

    /// <summary>
    /// Same search as FindTriangleThatContains, but the candidate triangles come from
    /// vertexToTriangles, so no pass over all triangles is needed. It only reads the mesh and the
    /// dictionary.
    /// </summary>
    public static (double, double, double, double, double, double) FindTriangleThatContainsParallel(Mesh mesh, Dictionary<int, List<Triangle>> vertexToTriangles, double xPosition, double yPosition)
    {
        double shortestDistance = double.MaxValue;
        int index = -1;
        int count = mesh.vertices.Count;
        for (int i = 0; i < count; i++)
        {
            var vertex = mesh.vertices[i];
            // The squared distance orders vertices the same way as the true distance, so the
            // square root is skipped here.
            double distance = EuclideanDistanceSquared(vertex.x, vertex.y, xPosition, yPosition);
            if (distance < shortestDistance)
            {
                shortestDistance = distance;
                index = vertex.ID;
            }
        }
        var p = new Point() { x = xPosition, y = yPosition };
        // For an empty mesh index stays -1, which no key matches, so both lookups fail.
        if (vertexToTriangles.TryGetValue(index, out var triangles))
        {
            foreach (var triangle in triangles)
            {
                var v0 = triangle.vertices[0];
                var v1 = triangle.vertices[1];
                var v2 = triangle.vertices[2];
                if (IsPointInsideTriangle2(
                        new() { x = v0.x, y = v0.y },
                        new() { x = v1.x, y = v1.y },
                        new() { x = v2.x, y = v2.y }, p))
                {
                    return (v0.x, v0.y, v1.x, v1.y, v2.x, v2.y);
                }
            }
        }

        var shortestDistanceFromPoint = double.MaxValue;
        // If no triangle is found at the nearest vertex, all six returned values are 0.
        Point point1ToReturn = new() { x = 0, y = 0 };
        Point point2ToReturn = new() { x = 0, y = 0 };
        Point point3ToReturn = new() { x = 0, y = 0 };
        if (vertexToTriangles.TryGetValue(index, out triangles))
        {
            foreach (var triangle in triangles)
            {
                var v0 = triangle.vertices[0];
                var v1 = triangle.vertices[1];
                var v2 = triangle.vertices[2];

                var distance1 = EuclideanDistance(v0.x, v0.y, xPosition, yPosition);
                var distance2 = EuclideanDistance(v1.x, v1.y, xPosition, yPosition);
                var distance3 = EuclideanDistance(v2.x, v2.y, xPosition, yPosition);
                var distanceFromPoint = distance1 + distance2 + distance3;
                if (distanceFromPoint < shortestDistanceFromPoint)
                {
                    // Vertex objects are stored as Point here; only their x and y are read on
                    // return.
                    point1ToReturn = v0;
                    point2ToReturn = v1;
                    point3ToReturn = v2;
                    shortestDistanceFromPoint = distanceFromPoint;
                }
            }
        }


        return (point1ToReturn.x, point1ToReturn.y,
            point2ToReturn.x, point2ToReturn.y,
            point3ToReturn.x, point3ToReturn.y);
    }

    /// <summary>
    /// Tests whether p lies strictly inside the triangle, for either winding order.
    /// </summary>
    static bool IsPointInsideTriangle(Point trianglePoint1, Point trianglePoint2, Point trianglePoint3, Point p)
    {
        // Half the signed area (shoelace formula); its sign gives the winding order. Example:
        // (0,0), (2,0), (0,2) give 2.
        var vertexWeightSum = 0.5 * (
            -trianglePoint2.y * trianglePoint3.x +
            trianglePoint1.y * (-trianglePoint2.x + trianglePoint3.x) +
            trianglePoint1.x * (trianglePoint2.y - trianglePoint3.y) +
            trianglePoint2.x * trianglePoint3.y);

        var sign = vertexWeightSum < 0 ? -1 : 1;

        // t1 and t2 are two barycentric weights scaled by twice the area and made positive for
        // either winding; the third weight is positive when t1 + t2 stays below twice the absolute
        // area. For the triangle above and p=(0.5,0.5), t1=1 and t2=1, and 2 < 4, so p is inside.
        // Zero-area triangles always give false.
        var t1 = (trianglePoint1.y * trianglePoint3.x - trianglePoint1.x * trianglePoint3.y + (trianglePoint3.y - trianglePoint1.y) * p.x + (trianglePoint1.x - trianglePoint3.x) * p.y) * sign;
        var t2 = (trianglePoint1.x * trianglePoint2.y - trianglePoint1.y * trianglePoint2.x + (trianglePoint1.y - trianglePoint2.y) * p.x + (trianglePoint2.x - trianglePoint1.x) * p.y) * sign;

        return  
            t1 > 0 &&
               t2 > 0 &&
            (t1 + t2) < 2 * vertexWeightSum * sign;
    }

    /// <summary>
    /// Tests whether p lies strictly inside the triangle, for either winding order.
    /// </summary>
    static bool IsPointInsideTriangle2(Point trianglePoint1, Point trianglePoint2, Point trianglePoint3, Point p)
    {
        var vertexWeightSum = 0.5 * (
            -trianglePoint2.y * trianglePoint3.x +
            trianglePoint1.y * (-trianglePoint2.x + trianglePoint3.x) +
            trianglePoint1.x * (trianglePoint2.y - trianglePoint3.y) +
            trianglePoint2.x * trianglePoint3.y);

        var sign = vertexWeightSum < 0 ? -1 : 1;

        // Same weights as IsPointInsideTriangle, with the same strict bounds.
        var t1 = (trianglePoint1.y * trianglePoint3.x - trianglePoint1.x * trianglePoint3.y + (trianglePoint3.y - trianglePoint1.y) * p.x + (trianglePoint1.x - trianglePoint3.x) * p.y) * sign;
        var t2 = (trianglePoint1.x * trianglePoint2.y - trianglePoint1.y * trianglePoint2.x + (trianglePoint1.y - trianglePoint2.y) * p.x + (trianglePoint2.x - trianglePoint1.x) * p.y) * sign;

        return  
            t1 > 0 &&
               t2 > 0 &&
            (t1 + t2) < 2 * vertexWeightSum * sign;
    }

    /// <summary>
    /// Finds the Euclidean distance between two points.
    /// </summary>
    private static double EuclideanDistance(double x1, double y1, double x2, double y2)
    {
        return Math.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
    }

    private static double EuclideanDistanceSquared(double x1, double y1, double x2, double y2)
    {
        return (x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2);
    }
}

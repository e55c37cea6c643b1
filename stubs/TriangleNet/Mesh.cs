// Stand-in for Triangle.NET (not served here): Delaunay triangulation of a point set
// (Bowyer-Watson), with the mesh, triangle and option types the project calls.
using TriangleNet.Geometry;
using TriangleNet.Topology;

namespace TriangleNet
{
    public class Mesh : Meshing.IMesh
    {
        /// <summary>
        /// The distinct input points; vertices[i].ID == i.
        /// </summary>
        public List<Vertex> vertices { get; } = new List<Vertex>();

        public List<Triangle> Triangles { get; } = new List<Triangle>();
    }
}

namespace TriangleNet.Topology
{
    public class Triangle
    {
        public Vertex[] vertices = new Vertex[3];

        public Vertex GetVertex(int index)
        {
            return vertices[index];
        }
    }
}

namespace TriangleNet.Meshing
{
    public interface IMesh
    {
    }

    public class ConstraintOptions
    {
    }

    public class QualityOptions
    {
    }

    public static class TriangulateExtensions
    {
        /// <summary>
        /// Delaunay triangulation of the polygon's points (duplicates dropped); the options ask for
        /// no constraint or refinement, so no points are added.
        /// </summary>
        public static IMesh Triangulate(this IPolygon polygon, ConstraintOptions options, QualityOptions quality)
        {
            // Both option arguments are ignored in this stub, so the mesh is always the plain
            // Delaunay triangulation of the distinct points. In Triangle.NET, ConstraintOptions
            // (such as ConformingDelaunay or Convex) and QualityOptions (such as MinimumAngle or
            // MaximumArea) carry settings that change the mesh.
            var mesh = new Mesh();
            var seen = new HashSet<(double, double)>();
            foreach (var v in polygon.Points)
            {
                if (seen.Add((v.X, v.Y)))
                {
                    v.ID = mesh.vertices.Count;
                    mesh.vertices.Add(v);
                }
            }
            if (mesh.vertices.Count < 3)
            {
                return mesh;
            }

            double minX = mesh.vertices.Min(v => v.X), maxX = mesh.vertices.Max(v => v.X);
            double minY = mesh.vertices.Min(v => v.Y), maxY = mesh.vertices.Max(v => v.Y);
            double d = Math.Max(maxX - minX, maxY - minY) * 20 + 1;
            double cx = (minX + maxX) / 2, cy = (minY + maxY) / 2;
            var super = new[]
            {
                new Vertex { X = cx - d, Y = cy - d, ID = -1 },
                new Vertex { X = cx + d, Y = cy - d, ID = -2 },
                new Vertex { X = cx, Y = cy + d, ID = -3 },
            };

            var triangles = new List<Work> { new Work(super[0], super[1], super[2]) };
            foreach (var p in mesh.vertices)
            {
                var bad = triangles.Where(t => t.InCircumcircle(p)).ToHashSet();
                // The boundary of the hole: edges that belong to exactly one bad triangle.
                var edges = new Dictionary<(int, int), (Vertex, Vertex)>();
                foreach (var t in bad)
                {
                    foreach (var (a, b) in t.Edges())
                    {
                        var key = a.ID < b.ID ? (a.ID, b.ID) : (b.ID, a.ID);
                        if (!edges.Remove(key))
                        {
                            edges[key] = (a, b);
                        }
                    }
                }
                triangles.RemoveAll(t => bad.Contains(t));
                foreach (var (a, b) in edges.Values)
                {
                    triangles.Add(new Work(a, b, p));
                }
            }

            foreach (var t in triangles)
            {
                if (t.V.All(v => v.ID >= 0))
                {
                    mesh.Triangles.Add(new Triangle { vertices = t.V });
                }
            }
            return mesh;
        }

        private sealed class Work
        {
            public readonly Vertex[] V;
            private readonly double _cx, _cy, _r2;

            public Work(Vertex a, Vertex b, Vertex c)
            {
                // Counter-clockwise order.
                if ((b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X) < 0)
                {
                    (b, c) = (c, b);
                }
                V = new[] { a, b, c };
                double dd = 2 * (a.X * (b.Y - c.Y) + b.X * (c.Y - a.Y) + c.X * (a.Y - b.Y));
                double a2 = a.X * a.X + a.Y * a.Y, b2 = b.X * b.X + b.Y * b.Y, c2 = c.X * c.X + c.Y * c.Y;
                _cx = (a2 * (b.Y - c.Y) + b2 * (c.Y - a.Y) + c2 * (a.Y - b.Y)) / dd;
                _cy = (a2 * (c.X - b.X) + b2 * (a.X - c.X) + c2 * (b.X - a.X)) / dd;
                _r2 = (a.X - _cx) * (a.X - _cx) + (a.Y - _cy) * (a.Y - _cy);
            }

            public bool InCircumcircle(Vertex p)
            {
                double dx = p.X - _cx, dy = p.Y - _cy;
                return dx * dx + dy * dy < _r2;
            }

            public IEnumerable<(Vertex, Vertex)> Edges()
            {
                yield return (V[0], V[1]);
                yield return (V[1], V[2]);
                yield return (V[2], V[0]);
            }
        }
    }
}

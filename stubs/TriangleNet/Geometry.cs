// Stand-in for Triangle.NET (not served here): the point, vertex and polygon types the project
// calls. Only the members the project uses.
namespace TriangleNet.Geometry
{
    public class Point
    {
        public double x;
        public double y;

        public double X { get => x; set => x = value; }
        public double Y { get => y; set => y = value; }
    }

    public class Vertex : Point
    {
        /// <summary>
        /// Index of the vertex in its mesh, set by the triangulation.
        /// </summary>
        public int ID { get; set; }
    }

    public interface IPolygon
    {
        List<Vertex> Points { get; }
    }

    public class Polygon : IPolygon
    {
        public List<Vertex> Points { get; } = new List<Vertex>();
    }
}

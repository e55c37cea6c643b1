// Stand-in for Blazor3D's geometries (Blazor3D is not served): a custom geometry names its vertex
// buffer and its index buffers by id; a line geometry holds its points.
using Blazor3D.Maths;

namespace Blazor3D.Geometires
{
    public class CustomGeometry
    {
        public Guid VertexBuffer { get; set; }
        public List<Guid> IndexBuffersLit { get; set; } = new();
        public List<Guid> IndexBuffersUnlit { get; set; } = new();
    }
}

namespace Blazor3D.Geometires.Lines
{
    public class LineGeometry
    {
        public string Name { get; set; }
        public List<Vector3> Points { get; } = new();
    }
}

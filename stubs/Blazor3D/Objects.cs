// Stand-in for Blazor3D's mesh and sprite objects (Blazor3D is not served): they hold their
// geometry and materials.
using Blazor3D.Core;
using Blazor3D.Geometires;
using Blazor3D.Materials;

namespace Blazor3D.Objects;

public class MeshSet : Object3D
{
    public CustomGeometry Geometry { get; set; }
    public List<Material> Materials { get; set; } = new();
    public Material LightMap { get; set; }
}

public class Sprite : Object3D
{
    public SpriteMaterial Material { get; set; }
}

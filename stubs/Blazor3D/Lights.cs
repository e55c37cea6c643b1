// Stand-in for Blazor3D's lights (Blazor3D is not served): scene objects that light nothing.
using Blazor3D.Core;
using Blazor3D.Maths;

namespace Blazor3D.Lights;

public class AmbientLight : Object3D
{
}

public class DirectionalLight : Object3D
{
    public Vector3 Position { get; set; } = new();
}

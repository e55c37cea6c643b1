// Stand-in for Blazor3D's scene object base (Blazor3D is not served): an object has an id and a name.
namespace Blazor3D.Core;

public class Object3D
{
    public Guid Uuid { get; set; } = Guid.NewGuid();
    public string Name { get; set; }
}

// Stand-in for Blazor3D's scene (Blazor3D is not served): it holds the objects added to it.
using Blazor3D.Core;

namespace Blazor3D.Scenes;

public class SceneOptions
{
    public string BackGroundColor { get; set; }
    public List<Object3D> Children { get; set; } = new();
    public Dictionary<Guid, Object3D> ClickableObjects { get; } = new();

    public void Add(Object3D child) => Children.Add(child);

    public void AddRange(IEnumerable<Object3D> children) => Children.AddRange(children);
}

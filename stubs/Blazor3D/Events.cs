// Stand-in for Blazor3D's viewer event arguments (Blazor3D is not served).
using Blazor3D.Maths;

namespace Blazor3D.Events;

public class MouseMovedOnSceneArgs : EventArgs
{
    public Vector3 Vector { get; set; }
}

public class MouseScrolledOnSceneArgs : EventArgs
{
    public int ScrollDirection { get; set; }
}

// Stand-in for Blazor3D's viewer and camera-control settings (Blazor3D is not served): plain values.
using Blazor3D.Maths;

namespace Blazor3D.Settings
{
    public class ViewerOptions
    {
        public string ContainerId { get; set; }
        public bool CanClick { get; set; }
        public bool CanSelect { get; set; }
        public string Platform { get; set; }
    }
}

namespace Blazor3D.Configuration
{
    public class OrbitControlOptions
    {
        public Vector3 Target { get; set; } = new();
        public double Floor { get; set; }
    }
}

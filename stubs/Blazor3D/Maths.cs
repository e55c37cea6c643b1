// Stand-in for Blazor3D's maths types (Blazor3D is not served): a plain vector.
namespace Blazor3D.Maths;

public class Vector3
{
    public Vector3()
    {
    }

    public Vector3(double x, double y, double z)
    {
        X = x;
        Y = y;
        Z = z;
    }

    public double X { get; set; }
    public double Y { get; set; }
    public double Z { get; set; }
}

/*
 * Builds a scale-then-shift coordinate function: each axis is multiplied by its own factor, and
 * then that axis's offset is added.
 */
using NetTopologySuite.Geometries;

namespace CropRecordsPCL.GIS.NTS.GeometryTransforms;

public class ScaleTransform
{
    private readonly double _xOffset;
    private readonly double _yOffset;
    private readonly double _xScaleFactor;
    private readonly double _yScaleFactor;

    public ScaleTransform(double xOffset, double yOffset, double xScaleFactor, double yScaleFactor)
    {
        _xOffset = xOffset;
        _yOffset = yOffset;
        _xScaleFactor = xScaleFactor;
        _yScaleFactor = yScaleFactor;
    }

    public Func<Coordinate, Coordinate> Transform => coord =>
    {
        // Example: X 10 with factor 2 and offset 5 gives 25; the offset itself is not scaled.
        double newX = coord.X * _xScaleFactor + _xOffset;
        double newY = coord.Y * _yScaleFactor + _yOffset;
        return new Coordinate(newX, newY);
    };
}

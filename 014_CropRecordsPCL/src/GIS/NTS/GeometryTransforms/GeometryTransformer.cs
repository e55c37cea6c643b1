/*
 * Applies a caller-supplied per-coordinate function to NetTopologySuite geometries and builds new
 * geometries rather than editing the input. A polygon is handled ring by ring: the exterior ring
 * and each hole pass through TransformLineString and are rebuilt as linear rings with the
 * polygon's own factory. A point is rebuilt from its one transformed coordinate. Any other
 * geometry type throws NotImplementedException.
 */
using NetTopologySuite.Geometries;

namespace CropRecordsPCL.GIS.NTS.GeometryTransforms;

public static class GeometryTransformer
{
    public static Geometry TransformCoordinates(this Geometry geometry, Func<Coordinate, Coordinate> transform)
    {
        if (geometry == null)
            throw new ArgumentNullException(nameof(geometry));

        if (transform == null)
            throw new ArgumentNullException(nameof(transform));

        switch (geometry)
        {
            case Polygon polygon:
            {
                var geomFactory = polygon.Factory;
                var shell = TransformLineString(polygon.ExteriorRing, transform);
                var holes = polygon.InteriorRings.Select(ring => TransformLineString(ring, transform)).ToArray();
                // CreateLinearRing needs a closed ring, so the transform must map a ring's equal
                // first and last points to equal results.
                return geomFactory.CreatePolygon(geomFactory.CreateLinearRing(shell.Coordinates), holes.Select(r => geomFactory.CreateLinearRing(r.Coordinates)).ToArray());
            }
            case Point point:
            {
                var newCoord = transform(point.Coordinate);
                return point.Factory.CreatePoint(newCoord);
            }
            default:
                throw new NotImplementedException();
        }

    }

    /// <summary>
    /// Uses the source line's factory, so its precision model and SRID carry over.
    /// </summary>
    private static LineString TransformLineString(LineString lineString, Func<Coordinate, Coordinate> transform)
    {
        var transformedCoords = lineString.Coordinates.Select(transform).ToArray();
        return lineString.Factory.CreateLineString(transformedCoords);
    }

    /// <summary>
    /// Rewrites X and Y in place and reports Done after the last index; Z is neither passed to the
    /// transform nor changed.
    /// </summary>
    private class CoordinateTransformFilter : ICoordinateSequenceFilter
    {
        private readonly Func<Coordinate, Coordinate> _transform;

        public CoordinateTransformFilter(Func<Coordinate, Coordinate> transform)
        {
            _transform = transform;
        }

        public bool Done { get; private set; }

        public bool GeometryChanged => true;

        public void Filter(CoordinateSequence seq, int i)
        {
            var coordinate = new Coordinate(seq.GetX(i), seq.GetY(i));
            var newCoordinate = _transform(coordinate);
            seq.SetX(i, newCoordinate.X);
            seq.SetY(i, newCoordinate.Y);
            if (i == seq.Count - 1)
            {
                Done = true;
            }
        }
    }
}

/*
 * Triangulates scattered survey points into a Delaunay mesh with TriangleNet, mapping easting to X
 * and northing to Y. The polygon gets no segments, and default-constructed constraint and quality
 * options are passed to Triangulate.
 */
using System.Collections.Generic;
using TriangleNet.Geometry;
using TriangleNet.Meshing;

namespace CropRecordsPCL.GIS;

public class DelaunayTriangleMeshCalculator
{
    public static TriangleNet.Mesh CalcDelaunayTriangleMesh(IEnumerable<WorkingNorthingEastingLookupPoint> listOfNorthingEasting)
    {

        var poly = new Polygon();
        List<Vertex> vertices = poly.Points;
        foreach (WorkingNorthingEastingLookupPoint p in listOfNorthingEasting)
        {
            var vert = new Vertex { X = p.easting, Y = p.northing };
            vertices.Add(vert);
        }

        var constraint = new ConstraintOptions();
        var quality = new QualityOptions();
        TriangleNet.Mesh mesh = (TriangleNet.Mesh)poly.Triangulate(constraint, quality);

        return mesh;
    }
}

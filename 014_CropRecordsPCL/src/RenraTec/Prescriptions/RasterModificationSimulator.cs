/*
 * Builds test geometry over a surfer grid: three random shapes are placed inside the grid's X/Y
 * bounds, then reprojected into longitude/latitude polygons. CreateRandomShapePolygons picks each
 * size and centre from a seeded Random and calls the private circle and square builders. The
 * builders return closed NTS polygons in grid units. Each polygon is then passed through a
 * UtmToWGS84Transform built with the fixed arguments 13 and true, and tagged SRID 4326. The grid's
 * own values and zone are never read, only its bounds.
 */
using RenraTec.GIS.SurferGrid;
using NetTopologySuite;
using NetTopologySuite.Geometries;
using System;
using System.Collections.Generic;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.GIS.NTS.GeometryTransforms;

namespace RenraTec.Prescriptions;

/// <summary>
/// Provides methods to simulate modifications to surfer grid rasters.
/// </summary>
public static class RasterModificationSimulator
{
    public enum ShapeType
    {
        Circle,
        Square,
    }

    /// <summary>
    /// The default seed makes repeated calls on the same grid return identical shapes; pass a
    /// different seed to get a different layout.
    /// </summary>
    public static List<Geometry> CreateRandomShapePolygons(Grid grid, int seed = 12345)
    {
        var random = new Random(seed);
        var geometryFactory = NtsGeometryServices.Instance.CreateGeometryFactory();
        var shapes = new List<Geometry>();

        // Extract grid bounds
        var minX = grid.Xlo;
        var maxX = grid.Xhi;
        var minY = grid.Ylo;
        var maxY = grid.Yhi;

        // Calculate grid dimensions
        var gridWidth = maxX - minX;
        var gridHeight = maxY - minY;

        // Exactly three shapes are made, always in the order circle, square, circle, and the same
        // Random feeds all of them in sequence.
        foreach (var type in new[] { ShapeType.Circle, ShapeType.Square, ShapeType.Circle })
        {
            // Generate random size between 5% and 15% of smller grid dimensions
            var maxSize = Math.Min(gridWidth, gridHeight) * .15;
            var minSize = Math.Min(gridWidth, gridHeight) * .05;
            var size = minSize + random.NextDouble() * (maxSize - minSize);

            // Generate random position ensuring the shape fits within the grid
            var halfSize = size / 2;
            // The centre is drawn from [min + half, max − half], so a shape of width size stays
            // inside the bounds; with size 60 on X from 0 to 1000 the centre lies in [30, 970).
            var centerX = minX + halfSize + random.NextDouble() * (gridWidth - (2 * halfSize));
            var centerY = minY + halfSize + random.NextDouble() * (gridHeight - (2 * halfSize));

            Geometry shape = null;

            if (type == ShapeType.Circle)
            {
                // Radius is size / 2, so the circle's diameter equals the square's side and the
                // same fit margin holds.
                shape = CreateCirclePolygon(geometryFactory, centerX, centerY, size / 2);
            }
            else if (type == ShapeType.Square)
            {
                shape = CreateSquarePolygon(geometryFactory, centerX, centerY, size);
            }

            if (shape != null)
            {
                shapes.Add(shape);
            }
        }

        /* transform back to WGS84 decimals */
        var convertedShapes = new List<Geometry>();
        var transform = new UtmToWGS84Transform(13, true);

        foreach (var shape in shapes)
        {
            var convertedShape = GeometryTransformer.TransformCoordinates(shape, transform.Transform);
            // SRID 4326 marks the transformed polygons as WGS84 longitude/latitude for whatever
            // consumes them.
            convertedShape.SRID = 4326;
            convertedShapes.Add(convertedShape);
        }

        return convertedShapes; // Return the list of random shapes
    }

    /// <summary>
    /// Approximates a circle with a regular polygon of segments vertices (32 by default), starting
    /// at angle 0 on the positive X side and going counterclockwise.
    /// </summary>
    private static Polygon CreateCirclePolygon(
        GeometryFactory geometryFactory,
        double centerX,
        double centerY,
        double radius,
        int segments = 32)
    {
        // One extra slot holds the closing point, because a linear ring must end on its first
        // coordinate.
        var coordinates = new Coordinate[segments + 1];

        for (var i = 0; i < segments; i++)
        {
            var angle = 2.0 * Math.PI * i / segments;
            var x = centerX + (radius * Math.Cos(angle));
            var y = centerY + (radius * Math.Sin(angle));
            coordinates[i] = new Coordinate(x, y);
        }

        // Close the ring
        coordinates[segments] = coordinates[0];

        var shell = geometryFactory.CreateLinearRing(coordinates);
        return geometryFactory.CreatePolygon(shell);
    }

    /// <summary>
    /// Builds an axis-aligned square of side size centred on the given point, with its corners
    /// listed counterclockwise from the bottom-left.
    /// </summary>
    private static Polygon CreateSquarePolygon(
        GeometryFactory geometryFactory,
        double centerX,
        double centerY,
        double size)
    {
        var halfSize = size / 2;

        var coordinates = new[]
        {
            new Coordinate(centerX - halfSize, centerY - halfSize), // Bottom-left
            new Coordinate(centerX + halfSize, centerY - halfSize), // Bottom-right
            new Coordinate(centerX + halfSize, centerY + halfSize), // Top-right
            new Coordinate(centerX - halfSize, centerY + halfSize), // Top-left
            new Coordinate(centerX - halfSize, centerY - halfSize), // Close the ring
        };

        var shell = geometryFactory.CreateLinearRing(coordinates);
        return geometryFactory.CreatePolygon(shell);
    }
}

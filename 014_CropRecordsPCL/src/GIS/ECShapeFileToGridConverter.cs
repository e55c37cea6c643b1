/*
 * Turns the shallow or deep EC readings of a shape file into a regular grid by linear
 * interpolation over a Delaunay mesh. If the shape file has no boundary yet, one is first traced
 * from an alpha shape of the readings and stored on the shape file. The grid spans the shape
 * file's GPS bounding box converted to UTM, with cells about two units apart. Each cell inside the
 * boundary gets the plane value of the mesh triangle that contains it, and every other cell gets
 * the grid's null value.
 */
using System;
using System.Collections.Generic;
using TriangleNet;
using TriangleNet.Geometry;
using System.Threading.Tasks;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.GIS;

public class ECShapeFileToGridConverter
{
    public static Grid GetShallowGrid(ShapeFile shapeFile)
    {
        return GenerateShallowOrDeepGridFromECShapeFile(shapeFile, "Shallow");
    }

    public static Grid GetDeepGrid(ShapeFile shapeFile)
    {
        return GenerateShallowOrDeepGridFromECShapeFile(shapeFile, "Deep");
    }

    private static Grid GenerateShallowOrDeepGridFromECShapeFile(ShapeFile shapeFile, string type)
    {
        NorthingEastingPoints northingEastingPoints = shapeFile.GenerateNorthingEastingPointsOnce(type);

        // The traced boundary is stored on the shape file, so a later call for the other layer
        // reuses it instead of tracing again.
        if (shapeFile.boundary == null)
        {
            float distanceForAlphaShape = 30;
            CalculateAlphaShapeBoundaryOfCurrentShape(shapeFile, northingEastingPoints, distanceForAlphaShape);
        }

        var grid = new Grid();

        var converter = new LatLngUTMConverter();
        // Latitude comes from the Y bounds and longitude from the X bounds, so the min and max
        // corners give the grid's UTM extent.
        UTMPoint minUTM = converter.convertLatLngToUtm(shapeFile.YminGPS, shapeFile.XminGPS);
        UTMPoint maxUTM = converter.convertLatLngToUtm(shapeFile.YmaxGPS, shapeFile.XmaxGPS);

        grid.Xlo = minUTM.Easting;
        grid.Xhi = maxUTM.Easting;
        grid.Ylo = minUTM.Northing;
        grid.Yhi = maxUTM.Northing;
        // Columns and rows are the extent divided by 2 and rounded. For example, a 1001-by-600
        // extent gives 500 (500.5 rounds to even) and 300. Convert.ToInt16 throws
        // OverflowException if a count exceeds 32767.
        grid.XCols = Convert.ToInt16(Math.Round((grid.Xhi - grid.Xlo) / 2d));
        grid.YRows = Convert.ToInt16(Math.Round((grid.Yhi - grid.Ylo) / 2d));
        grid.Units = "meters";

        var pointsArray = new GridPoint[grid.XCols, grid.YRows];
        // Rows are filled in parallel, and each iteration writes only the cells of its own row, so
        // no two iterations touch the same element.
        Parallel.For(0, grid.YRows, y =>
        {
            for (int x = 0; x < grid.XCols; x++)
            {
                var emptyPoint = new GridPoint(x, y, 1, 1, x, y, 1, 1);

                pointsArray[x, y] = emptyPoint;
            }
        });

        Mesh mesh = DelaunayTriangleMeshCalculator.CalcDelaunayTriangleMesh(northingEastingPoints.Points());
        Parallel.For(0, grid.YRows, y =>
        {
            for (int x = 0; x < grid.XCols; ++x)
            {
                (double MapX, double MapY, int GridColumn, int GridRow, double XPos, double YPos) = GridCoordinateCalculators.CalcXY(x * grid.YRows + y, grid.XCols, grid.YRows, grid.Xlo, grid.Xhi, grid.Ylo, grid.Yhi);
                if (shapeFile.IsPointInsideBoundary(MapX, MapY))
                {
                (double x1, double y1, double x2, double y2, double x3, double y3) = MeshTriangleFinder.FindTriangleThatContains(mesh, MapX, MapY);
                double value1 = northingEastingPoints.FindValueOfNorthingEasting(y1, x1);
                double value2 = northingEastingPoints.FindValueOfNorthingEasting(y2, x2);
                double value3 = northingEastingPoints.FindValueOfNorthingEasting(y3, x3);
                // The cell value is Z on the plane through the three vertex readings, evaluated at
                // the cell's map position.
                double interpolatedValue = ShapeFile.GivenThreeXYZPointsDefiningAPlaneWhatIsZGivenXY(x1, y1, value1, x2, y2, value2, x3, y3, value3, MapX, MapY);
                    pointsArray[GridColumn, GridRow].Value = interpolatedValue;
                }
                else
                {
                    pointsArray[GridColumn, GridRow].Value = grid.NullValueFloat;
                }
            }
        });
        // Flattening with x outer and y inner lists the points column by column, matching the
        // linear index used above.
        grid.Points = new List<GridPoint>();

        for (int a = 0; a < grid.XCols; a++)
        {
            for (int b = 0; b < grid.YRows; b++)
            {
                grid.Points.Add(pointsArray[a, b]);
            }
        }

        GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

        return grid;
    }

    /// <summary>
    /// Walks the alpha shape's border edges as a chain to build shapeFile.boundary. Starting from
    /// edge 0, each step records the endpoint shared with the previous edge and moves to another
    /// edge that holds the far endpoint. The loop takes BorderEdges.Count - 1 steps and then
    /// repeats edge 0's A to close the ring. An empty edge list makes the indexing at
    /// BorderEdges[0] throw.
    /// </summary>
    private static void CalculateAlphaShapeBoundaryOfCurrentShape(ShapeFile shapeFile, NorthingEastingPoints northingEastingPoints, float alpha)
    {
        List<AlphaShapePointF> alphaPoints = new List<AlphaShapePointF>();

        foreach (WorkingNorthingEastingLookupPoint point in northingEastingPoints.Points())
        {
            // Coordinates are narrowed to float for the alpha shape and widened back to double in
            // the boundary.
            alphaPoints.Add(new AlphaShapePointF(Convert.ToSingle(point.easting), Convert.ToSingle(point.northing)));
        }

        AlphaShape alphaShape = new AlphaShape(alphaPoints, alpha);
        shapeFile.boundary = new List<ConvexHullSimplePoint>();

        int indexInBorderEdges = 0;
        AlphaShapePointF currentAlphaShapePoint = alphaShape.BorderEdges[0].A;
        for (int i = 0; i < (alphaShape.BorderEdges.Count - 1); ++i)
        {
            AlphaShapeEdge edge = alphaShape.BorderEdges[indexInBorderEdges];
            AlphaShapePointF nextAlphaShapePoint;
            if (indexInBorderEdges == 0)
            {
                nextAlphaShapePoint = edge.B;
                currentAlphaShapePoint = edge.A;
                shapeFile.boundary.Add(new ConvexHullSimplePoint(edge.A.X, edge.A.Y));
            }
            else if (edge.A == currentAlphaShapePoint)
            {
                nextAlphaShapePoint = edge.B;
                shapeFile.boundary.Add(new ConvexHullSimplePoint(edge.A.X, edge.A.Y));
            }
            else
            {
                // This edge is stored reversed relative to the walk, so B is the shared point and
                // A leads on.
                nextAlphaShapePoint = edge.A;
                shapeFile.boundary.Add(new ConvexHullSimplePoint(edge.B.X, edge.B.Y));
            }
            indexInBorderEdges = FindNextVectorThatContainsThisPoint(alphaShape, indexInBorderEdges, nextAlphaShapePoint);
            currentAlphaShapePoint = nextAlphaShapePoint;
        }
        shapeFile.boundary.Add(new ConvexHullSimplePoint( alphaShape.BorderEdges[0].A.X, alphaShape.BorderEdges[0].A.Y));
    }

    /// <summary>
    /// Returns the first edge other than thisVector that has point as either endpoint. If no edge
    /// has it, the border chain is broken and an exception is thrown.
    /// </summary>
    private static int FindNextVectorThatContainsThisPoint(AlphaShape a, int thisVector, AlphaShapePointF point)
    {
        for (int index = 0; index < a.BorderEdges.Count; ++index)
        {
            if (index != thisVector)
            {
                if (a.BorderEdges[index].A == point) return index;
                if (a.BorderEdges[index].B == point) return index;
            }
        }
        throw new Exception("Shape file is not closed.");
    }
}

/*
 * Merges several grid files into one polygon shapefile in WGS84. The combined extent and the first
 * grid's share of valid points set a square cell size, chosen so the estimated cell count stays
 * within maxPolygons. Every valid point of every grid then goes into the cell under it. Each cell
 * becomes one feature, created on first use with a null attribute for every grid. Each grid writes
 * its rounded value, as text, into the attribute named after its file.
 */
using CropRecordsPCL.GIS.NTS.GeometryTransforms;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Helper.VariableRate;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace CropRecordsPCL.GIS;

public class GridToShapefileConverter
{
    /// <summary>
    /// This cell size in map units is static and shared by every call. AdjustResolution overwrites
    /// it at the start of each conversion, before any index or polygon uses it.
    /// </summary>
    private static double _resolution = 10;

    public static void ConvertGridsToShapefile(Dictionary<string, int> gridPaths,
        List<MachineControllerExportPath> outputShapefilePaths, int utmZone, bool isNorthernHemisphere, int maxPolygons)
    {
        var transform = new UtmToWGS84Transform(utmZone, isNorthernHemisphere);
        var geometryFactory = new GeometryFactory();
        var featureCollection = new FeatureCollection();
        var extent = GetExtent(gridPaths.Keys);
        // Only the first grid is sampled, and First throws InvalidOperationException when
        // gridPaths is empty.
        double percentageOfValidPoints = GetPercentageOfValidPoints(gridPaths.Keys.First());
        AdjustResolution(extent, maxPolygons, percentageOfValidPoints);

        // Only the keys are used, and they fix the attribute set given to each new feature. Files
        // whose names share their first 10 characters map to one field, so a later grid overwrites
        // an earlier grid's value in a shared cell.
        Dictionary<string, List<double?>> fields = new();
        foreach (var gridPath in gridPaths.Keys)
        {
            var fileName = Path.GetFileNameWithoutExtension(gridPath);
            string fieldName = GetTruncatedFieldName(fileName);

            fields[fieldName] = new List<double?>();
        }

        var attributeAndMapCoordinatesToFeature = new Dictionary<(int, int), Feature>();

        foreach (var (gridPath, decimalPlaces) in gridPaths)
        {
            var grid = GridLoader.LoadGridFromFile(gridPath);

            foreach (GridPoint gridPoint in grid.Points)
            {
                // Points equal to the null value within 1e-6, or outside the decimal range, are
                // left out and create no feature.
                if (Math.Abs(gridPoint.Value - grid.NullValueDouble) <= 1e-6 || gridPoint.Value < (double)decimal.MinValue || gridPoint.Value > (double)decimal.MaxValue)
                {
                    continue;
                }

                // Indices are taken relative to the combined extent's lower-left corner, so all
                // grids share one cell lattice.
                int xIndex = (int)((gridPoint.X - extent.MinX) / _resolution);
                // As with X, the cast truncates: with MinY 6000000 and resolution 10, a Y of
                // 6000037 gives row 3, the cell from 6000030 to 6000040. Points that land in one
                // cell share a feature, and the last value written for a grid wins.
                int yIndex = (int)((gridPoint.Y - extent.MinY) / _resolution);

                var attributeCoordinates = new ValueTuple<int, int>(xIndex, yIndex);

                if (!attributeAndMapCoordinatesToFeature.TryGetValue(attributeCoordinates, out Feature feature))
                {
                    // The square is built in UTM on the shared lattice and only then transformed
                    // to WGS84 coordinates.
                    feature = new Feature(CreatePolygon(xIndex, yIndex, extent.MinX, extent.MinY, _resolution, geometryFactory).TransformCoordinates(transform.Transform), new AttributesTable());

                    foreach (var field in fields)
                    {
                        // Every field starts as null, so all features share the same attribute
                        // names even where a grid has no value.
                        feature.Attributes.Add(field.Key, null);
                    }

                    attributeAndMapCoordinatesToFeature[attributeCoordinates] = feature;
                    featureCollection.Add(feature);
                }

                // Now add the field
                var fileName = Path.GetFileNameWithoutExtension(gridPath);
                string fieldName = GetTruncatedFieldName(fileName);

                double roundedValue = Math.Round(gridPoint.Value, decimalPlaces);
                // The value is stored as fixed-point text; for example, 3.14159 with 2 decimal
                // places becomes "3.14".
                string formattedValue = roundedValue.ToString($"F{decimalPlaces}");
                feature.Attributes[fieldName] = formattedValue;
            }
        }

        MachineControllerExportHelper.ExportShapefile(outputShapefilePaths, featureCollection, true);
    }

    /// <summary>
    /// Returns a fraction from 0 to 1, not a percentage: the points whose value differs exactly
    /// from both null markers, divided by all points. With no points the division is 0/0 and gives
    /// NaN.
    /// </summary>
    private static double GetPercentageOfValidPoints(string gridPath)
    {
        var grid = GridLoader.LoadGridFromFile(gridPath);
        double count = grid.Points.Count;

        double validValueCount = grid.Points.Where(x =>
            x.Value != grid.NullValueDouble &&
            x.Value != grid.NullValueFloat).Count();

        return validValueCount / count * 1.0;
    }

    private static Polygon CreatePolygon(int xIndex, int yIndex, double xOrigin, double yOrigin, double resolution, GeometryFactory geometryFactory)
    {
        // Cell (xIndex, yIndex) starts xIndex and yIndex cell widths from the origin. The ring
        // lists the cell's corners counterclockwise and repeats the first corner to close it.
        double minX = xOrigin + xIndex * resolution;
        double maxX = minX + resolution;
        double minY = yOrigin + yIndex * resolution;
        double maxY = minY + resolution;

        Coordinate[] coords = new Coordinate[]
        {
            new Coordinate(minX, minY),
            new Coordinate(maxX, minY),
            new Coordinate(maxX, maxY),
            new Coordinate(minX, maxY),
            new Coordinate(minX, minY)
        };

        return geometryFactory.CreatePolygon(coords);
    }
    /// <summary>
    /// Shapefile attribute names are limited to 10 characters by the dBase table format, so longer
    /// names keep only their first 10 characters.
    /// </summary>
    protected static string GetTruncatedFieldName(string fieldName)
    {
        if (fieldName.Length <= 10)
        {
            return fieldName; // No truncation needed if the field name is already within the limit
        }

        // Truncate the field name to 10 characters
        return fieldName.Substring(0, 10);
    }

    private static Envelope GetExtent(IEnumerable<string> gridPaths)
    {
        var extent = new Envelope();
        // Despite its name, this flag records whether the envelope has been initialised. The first
        // grid that loads sets the envelope, and later grids only expand it.
        bool isFirstGrid = false;
        foreach (var gridPath in gridPaths)
        {
            var grid = GridLoader.LoadGridFromFile(gridPath);
            
            if (grid != null)
            {
                if (!isFirstGrid)
                {
                    extent.Init(grid.Xlo, grid.Xhi, grid.Ylo, grid.Yhi);
                    isFirstGrid = true;
                }
                else
                {
                    extent.ExpandToInclude(grid.Xlo, grid.Ylo);
                    extent.ExpandToInclude(grid.Xhi, grid.Yhi);
                }
            }
        }
        return extent;
    }

    /// <summary>
    /// Binary-searches the cell size between 1 and the larger extent side. It looks for the
    /// smallest size whose estimated feature count, cells times (valid fraction + 0.05), stays
    /// within maxPolygons. For example, a 1000 by 500 extent with fraction 0.6 and maxPolygons 5000
    /// settles near 8.06, where 124 by 62 cells give about 4997. The size is then rounded up to 9,
    /// and a larger size only lowers the count.
    /// </summary>
    private static void AdjustResolution(Envelope extent, int maxPolygons, double percentageOfValidPoints)
    {
        double width = extent.MaxX - extent.MinX;
        double height = extent.MaxY - extent.MinY;

        // Binary search for the appropriate resolution
        double low = 1;
        double high = Math.Max(width, height);

        // If the larger side is 1.01 or less, the loop never runs, and the existing _resolution is
        // rounded up and kept.
        while (high - low > 0.01)
        {
            _resolution = (low + high) / 2;
            double numCols = Math.Ceiling(width / _resolution);
            double numRows = Math.Ceiling(height / _resolution);
            if (numCols * numRows * (percentageOfValidPoints + 0.05) > maxPolygons)
            {
                low = _resolution;
                continue;
            }
            high = _resolution;
        }

        // Round resolution for visual appeal
        _resolution = Math.Ceiling(_resolution);
    }
}

/*
 * Interpolates the values of one DBF column of a point shapefile onto the cell layout of an
 * elevation grid, and returns them as a Surfer grid. The points are Delaunay-triangulated, and a
 * mask built from that mesh limits which cells get a value. For each masked cell that has
 * elevation data, the code finds the triangle that contains the cell. It looks up the values at
 * the triangle's three vertices and passes them to ShapeFile.FindZGivenXY. Rows are written
 * bottom-up into the output array, values above the 95th percentile are clamped, and the grid gets
 * GPS bounds from the UTM corners. Any failure while building the points returns null.
 */
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.TD;
using SkiaSharp;
using System.Collections.Concurrent;
using TriangleNet;
using TriangleNet.Geometry;

namespace CropRecordsPCL.GIS;

public class ShapeFileToElnoRexGridConverter
{
    /// <summary>
    /// Tolerance shared by the clamp comparison and by the snapping of a percentile rank to the
    /// first or last element.
    /// </summary>
    private const float Epsilon = 1e-6f;
    private const double OutlierPercentile = 95;

    public static Grid GenerateELNOREXGridFromPointShapeFile(
    ShapeFile shapeFile,
    string DBFColumnName,
    GrdFile elevationGrid,
    int utmZoneNumber,
    bool isNorthernHemisphere)
{
    NorthingEastingPoints? northingEastingPoints;
    try
    {
        // Any exception here ends the conversion with null instead of propagating to the caller.
        northingEastingPoints = shapeFile.GenerateNorthingEastingPointsOnce(DBFColumnName);
    }
    catch (Exception)
    {
        return null;
    }

    var triangleNetMesh = DelaunayTriangleMeshCalculator.CalcDelaunayTriangleMesh(northingEastingPoints.Points());
    var imageSpacing = ElnoRexGridLoader.GetELNOREXImageSpacing(shapeFile);
    // Image spacing converted to elevation-grid cells; for example, an imageSpacing of 10 with
    // Xres 2 gives 5.
    var PointSpacing = imageSpacing / elevationGrid.Xres;
    SKBitmap imageMask = ElnoRexGridLoader.CreateMask(triangleNetMesh, elevationGrid, PointSpacing, imageSpacing);

    // Holds the vertices of the triangle found for a cell, keyed by the cell's exact easting and
    // northing.
    var triangleCache = new ConcurrentDictionary<(double PointE, double PointN), (double x1, double y1, double x2, double y2, double x3, double y3)>();

    // One float per cell in row-major order, Nx values per row.
    var mapValues = new float[elevationGrid.Nx * elevationGrid.Ny];
    var elevationGridPoints = elevationGrid.Map.GetMapValues();
    var imageMaskPixels = imageMask.Pixels;

    // Preprocess triangles once before splitting threads
    var vertexToTriangles = MeshTriangleFinder.PreprocessMesh(triangleNetMesh);

    // Rows run in parallel, and each row writes only its own Nx slots of mapValues, so the array
    // needs no lock.
    Parallel.For(0, elevationGrid.Ny, y =>
    {
        for (var x = 0; x < elevationGrid.Nx; x++)
        {
            var thisPointE = elevationGrid.Xlo + elevationGrid.Xres * x;
            var thisPointN = elevationGrid.Ylo + elevationGrid.Yres * y;

            // Mask pixels are indexed like the elevation grid, so the bitmap must have Nx by Ny
            // pixels. Cells with no elevation data or a non-white mask pixel fall to the else
            // branch.
            if (elevationGridPoints[y * elevationGrid.Nx + x] != Utils.NullValueFloat() && imageMaskPixels[y * elevationGrid.Nx + x] == SKColors.White)
            {
                // Check cache first
                if (!triangleCache.TryGetValue((thisPointE, thisPointN), out var triangle))
                {
                    // Parallel search for triangle
                    triangle = MeshTriangleFinder.FindTriangleThatContainsParallel(triangleNetMesh, vertexToTriangles, thisPointE, thisPointN);
                    lock (triangleCache)
                    {
                        triangleCache[(thisPointE, thisPointN)] = triangle;
                    }
                }

                var x1 = triangle.x1;
                var y1 = triangle.y1;
                var x2 = triangle.x2;
                var y2 = triangle.y2;
                var x3 = triangle.x3;
                var y3 = triangle.y3;

                // Vertex values are looked up with northing first and easting second, so y comes
                // before x in each call.
                var thisPointZ1 = northingEastingPoints.FindValueOfNorthingEasting(y1, x1);
                var thisPointZ2 = northingEastingPoints.FindValueOfNorthingEasting(y2, x2);
                var thisPointZ3 = northingEastingPoints.FindValueOfNorthingEasting(y3, x3);

                var zInterpolated = ShapeFile.FindZGivenXY(
                    x1, y1, thisPointZ1,
                    x2, y2, thisPointZ2,
                    x3, y3, thisPointZ3,
                    thisPointE, thisPointN);

                // Flips the row order, so the southernmost row (y = 0 at Ylo) is stored last; with
                // Ny = 100, y = 0 goes to row 99.
                var index = (elevationGrid.Ny - y - 1) * elevationGrid.Nx + x;
                mapValues[index] = (float)zInterpolated;
            }
            else
            {
                var index = (elevationGrid.Ny - y - 1) * elevationGrid.Nx + x;
                // NaN marks an empty cell and becomes the grid's null value further down.
                mapValues[index] = float.NaN;
            }
        }
    });
    // CalculatePercentile divides by 100, so 95 stands for the 95th percentile.
    // NaN cells stay as they are, because a comparison with NaN is false.
    mapValues = ClampExtremeOutliers(mapValues, OutlierPercentile);
    var floatMap = new FloatMap(elevationGrid.Nx, elevationGrid.Ny, mapValues);
    var latlngUTMConverter = new LatLngUTMConverter();
    // The low corner (Xlo, Ylo) and the high corner (Xhi, Yhi) are converted separately to give
    // the GPS bounds set below.
    var saveLatLng = latlngUTMConverter.convertUtmToLatLng(elevationGrid.Xlo, elevationGrid.Ylo, utmZoneNumber, isNorthernHemisphere);
    var saveLatLngEnd = latlngUTMConverter.convertUtmToLatLng(elevationGrid.Xhi, elevationGrid.Yhi, utmZoneNumber, isNorthernHemisphere);
    // Origin and cell size come from the elevation grid, so the result lines up with it cell for
    // cell.
    var surferSoilGrid = floatMap.CreateGrid(elevationGrid.Ylo, elevationGrid.Xlo, elevationGrid.Xres);
    surferSoilGrid.NullValueFloat = float.NaN;

    surferSoilGrid.SetUTM(saveLatLng.Lat, saveLatLng.Lon);
    surferSoilGrid.DecimalPrecision = 1.0;
    surferSoilGrid.Units = "percent";
    surferSoilGrid.LegendSettings.ColorMap = GridColorMapTypes.CustomElnoRexBrownToGreen;
    surferSoilGrid.GridGdw.Units = "percent";
    surferSoilGrid.YhiGPS = saveLatLngEnd.Lat;
    surferSoilGrid.YloGPS = saveLatLng.Lat;
    surferSoilGrid.XhiGPS = saveLatLngEnd.Lon;
    surferSoilGrid.XloGPS = saveLatLng.Lon;
    // The return value is not used, so any change the filter makes must be made on surferSoilGrid
    // itself before it is returned.
    GridAveragerSinglePointsFilter.AverageInSinglePointsOrSingleLinesParallel(surferSoilGrid);
    return surferSoilGrid;
}

    /// <summary>
    /// True only when value1 exceeds value2 by more than Epsilon, so a value at most 1e-6 above the
    /// limit is left as it is.
    /// </summary>
    private static bool IsGreaterThan(float value1, float value2)
    {
        return (value1 - value2) > Epsilon;
    }

    /// <summary>
    /// Sorts the values and computes a 1-based rank, (c - 1) * percentile / 100 + 1, then
    /// interpolates linearly between the two neighbouring elements. For example, with 11 values and
    /// percentile 95, the rank is 10.5, which gives elements[9] + 0.5 * (elements[10] -
    /// elements[9]). The caller never passes an empty sequence.
    /// </summary>
    private static float CalculatePercentile(IEnumerable<float> sequence, double percentile)
    {
        var elements = sequence.OrderBy(n => n).ToArray();
        var c = elements.Length;
        var indexPercentile = (float)((c - 1) * percentile / 100 + 1);

        // A rank of 1 returns the minimum; with a single element the rank is always 1.
        if (Math.Abs(indexPercentile - 1d) < Epsilon)
        {
            return elements[0];
        }

        // A rank equal to c returns the maximum, because elements[integerPart] would be out of
        // range there.
        if (Math.Abs(indexPercentile - c) < Epsilon)
        {
            return elements[c - 1];
        }

        var integerPart = (int)indexPercentile;
        var fractionalPart = indexPercentile - integerPart;

        return (float)(elements[integerPart - 1] + fractionalPart * (elements[integerPart] - elements[integerPart - 1]));
    }
    /// <summary>
    /// Takes the limit from the non-NaN values only, overwrites every value above it with the limit
    /// in the same array, and returns that array. An input with no valid values is returned
    /// unchanged.
    /// </summary>
    private static float[] ClampExtremeOutliers(float[] mapData, double percentile = 0.99)
    {
        var validValues = mapData.Where(v => !float.IsNaN(v)).ToArray();
        if (validValues.Length == 0)
        {
            return mapData;
        }

        var limit = CalculatePercentile(validValues, percentile);
        for (var i = 0; i < mapData.Length; i++)
        {
            if (IsGreaterThan(mapData[i], limit))
            {
                mapData[i] = limit;
            }
        }

        return mapData;
    }
}

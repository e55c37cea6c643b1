using System.Reflection;
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.Models.Rasters;
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Union;
using NetTopologySuite.Features;
using JalmeDor.Core.GIS.Features;
using JalmeDor.Core.GIS.Models.Rasters;
using JalmeDor.Core.GIS.Rasters.Processing.MapCreators.FeatureSchemaProviders;
using JalmeDor.Core.GIS.Rasters.Semantics;

namespace JalmeDor.Core.GIS.Rasters.Vectorization;

/// <summary>
/// Turns a raster into polygon features: one feature per patch of equal, non-empty cells that
/// touch by an edge (the shell first, then its holes). The attributes are the cell's fields in
/// order (the cell itself for a plain number), named by the schema provider and cut to the ten
/// characters of a shapefile field name, e.g. WatershedID becomes WatershedI.
/// </summary>
public static class RasterPolygonizer
{
    /// <summary>
    /// Coordinates in cells: cell (x, y) is the square from (x, y) to (x + 1, y + 1).
    /// </summary>
    public static GISFeatureCollection PolygonizeCellTransformed<T>(GeoRaster<T> map, IFeatureSchemaProvider<T> schemaProvider)
        where T : struct, IEquatable<T>
    {
        return Polygonize(map.Raster, schemaProvider, (x, y) => new SRVectorD3(x, y, 0));
    }

    /// <summary>
    /// Coordinates in the raster's bounds, row 0 at the north edge.
    /// </summary>
    public static GISFeatureCollection Polygonize<T>(GeoRaster<T> map, IFeatureSchemaProvider<T> schemaProvider)
        where T : struct, IEquatable<T>
    {
        return Polygonize(map.Raster, schemaProvider, (x, y) => ToBounds(map, x, y));
    }

    /// <summary>
    /// The raster's bounds are UTM easting and northing in the given zone; the coordinates are
    /// longitude (X) and latitude (Y).
    /// </summary>
    public static GISFeatureCollection Polygonize<T>(GeoRaster<T> map, int utmZone, bool isNorthernHemisphere, IFeatureSchemaProvider<T> schemaProvider)
        where T : struct, IEquatable<T>
    {
        var converter = new LatLngUTMConverter();
        return Polygonize(map.Raster, schemaProvider, (x, y) =>
        {
            SRVectorD3 utm = ToBounds(map, x, y);
            CRLatLon latLon = converter.convertUtmToLatLng(utm.X, utm.Y, utmZone, isNorthernHemisphere);
            return new SRVectorD3(latLon.Lon, latLon.Lat, 0);
        });
    }

    private static SRVectorD3 ToBounds<T>(GeoRaster<T> map, double x, double y)
    {
        return new SRVectorD3(
            map.LongitudeWest + x * (map.LongitudeEast - map.LongitudeWest) / map.Raster.Width,
            map.LatitudeNorth - y * (map.LatitudeNorth - map.LatitudeSouth) / map.Raster.Height, 0);
    }

    private static GISFeatureCollection Polygonize<T>(Raster<T> raster, IFeatureSchemaProvider<T> schemaProvider, Func<double, double, SRVectorD3> toCoordinate)
        where T : struct, IEquatable<T>
    {
        List<string> names = schemaProvider.AttributeNames.Select(name => name.Length > 10 ? name[..10] : name).ToList();
        var featureCollection = new GISFeatureCollection { AttributeNames = names };
        var geometryFactory = new GeometryFactory();

        // Each run of equal cells in a row becomes one rectangle; the rectangles of a value are
        // then merged, which leaves one polygon per patch.
        var rectanglesByValue = new Dictionary<T, List<Geometry>>();
        for (int y = 0; y < raster.Height; y++)
        {
            for (int x = 0; x < raster.Width; x++)
            {
                T value = raster[x, y];
                if (EmptyCheck<T>.IsEmpty(value))
                    continue;

                int runStart = x;
                while (x + 1 < raster.Width && raster[x + 1, y].Equals(value))
                    x++;

                if (!rectanglesByValue.TryGetValue(value, out var rectangles))
                    rectanglesByValue[value] = rectangles = new List<Geometry>();
                rectangles.Add(geometryFactory.ToGeometry(new Envelope(runStart, x + 1, y, y + 1)));
            }
        }

        foreach (var (value, rectangles) in rectanglesByValue)
        {
            Geometry patches = UnaryUnionOp.Union(rectangles);
            for (int i = 0; i < patches.NumGeometries; i++)
            {
                var polygon = (Polygon)patches.GetGeometryN(i);
                var feature = new GISFeature { Attribute = GetAttributes(value, names) };
                feature.Polygons.Add(ToGISPolygon(polygon.Shell, toCoordinate));
                foreach (var hole in polygon.Holes)
                    feature.Polygons.Add(ToGISPolygon(hole, toCoordinate));
                featureCollection.FeatureList.Add(feature);
            }
        }

        return featureCollection;
    }

    private static GISPolygon ToGISPolygon(LineString ring, Func<double, double, SRVectorD3> toCoordinate)
    {
        var gisPolygon = new GISPolygon();
        foreach (var coordinate in ring.Coordinates)
            gisPolygon.Points.Add(toCoordinate(coordinate.X, coordinate.Y));
        return gisPolygon;
    }

    /// <summary>
    /// An id field (ZoneID and the like) gives its number.
    /// </summary>
    private static AttributesTable GetAttributes<T>(T cell, List<string> names)
    {
        List<object> values = typeof(T).IsPrimitive
            ? [cell]
            : typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .OrderBy(property => property.MetadataToken)
                .Select(property => property.GetValue(cell))
                .Select(value => value?.GetType().GetProperty("Value")?.GetValue(value) ?? value)
                .ToList();

        var attributes = new AttributesTable();
        for (int i = 0; i < names.Count; i++)
            attributes.Add(names[i], values[i]);
        return attributes;
    }
}

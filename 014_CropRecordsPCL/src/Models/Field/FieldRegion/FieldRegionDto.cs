/*
 * Defines a field region's properties and a plain data copy of them. Extensions copy values
 * between any two implementations and read the Shape text as well-known text (WKT) geometry.
 * ToMultiPolygon and GetCentroidLatLong each create a new WKTReader on every call.
 */
using NetTopologySuite.IO;

namespace CropRecordsPCL.Models.Field.FieldRegion;
public interface IFieldRegionProperties
{
    Guid FieldID { get; set; }
    Guid FieldRegionID { get; set; }
    string Description { get; set; }
    string FieldRegionType { get; set; }
    bool Obsolete { get; set; }
    string Shape { get; set; }
    string ShapeFormat { get; set; }
}
public class FieldRegionDto : IFieldRegionProperties
{
    public Guid FieldID { get; set; }
    public Guid FieldRegionID { get; set; }
    public string Description { get; set; }
    public string FieldRegionType { get; set; }
    public bool Obsolete { get; set; }
    public string Shape { get; set; }
    public string ShapeFormat { get; set; }
}

public static class FieldRegionPropertiesExtensions
{
    public static FieldRegionDto ToDto(this IFieldRegionProperties source)
    {
        return new FieldRegionDto()
        {
            FieldID = source.FieldID,
            FieldRegionID = source.FieldRegionID,
            Description = source.Description,
            FieldRegionType = source.FieldRegionType,
            Shape = source.Shape,
            ShapeFormat = source.ShapeFormat,
            Obsolete = source.Obsolete,
        };
    }

    /// <summary>
    /// Copies every property except FieldRegionID, which is copied only when includeId is true, so
    /// by default an existing target keeps its own identity. Nothing is saved here.
    /// </summary>
    public static void FromDto(this IFieldRegionProperties target, IFieldRegionProperties source,
        bool includeId = false)
    {
        target.FieldID = source.FieldID;
        target.Description = source.Description;
        target.FieldRegionType = source.FieldRegionType;
        target.Shape = source.Shape;
        target.ShapeFormat = source.ShapeFormat;
        target.Obsolete = source.Obsolete;

        if (includeId)
        {
            target.FieldRegionID = source.FieldRegionID;
        }
    }

    /// <summary>
    /// Returns an empty multipolygon in three cases: Shape is null or empty, parsing throws, or the
    /// text parses to another geometry type such as a single POLYGON.
    /// </summary>
    public static NetTopologySuite.Geometries.MultiPolygon ToMultiPolygon(this IFieldRegionProperties source)
    {
        if (string.IsNullOrEmpty(source.Shape))
        {
            return NetTopologySuite.Geometries.MultiPolygon.Empty;
        }

        try
        {
            var reader = new WKTReader();
            if (reader.Read(source.Shape) is NetTopologySuite.Geometries.MultiPolygon multiPolygon)
            {
                return multiPolygon;
            }
        }
        catch (Exception)
        {
        }

        return NetTopologySuite.Geometries.MultiPolygon.Empty;
    }

    /// <summary>
    /// Unlike ToMultiPolygon, this does not catch parse errors and accepts any geometry type. An
    /// empty or null Shape yields (0, 0).
    /// </summary>
    public static (double Latitude, double Longitude) GetCentroidLatLong(this IFieldRegionProperties source)
    {
        if (string.IsNullOrEmpty(source.Shape))
        {
            return (0d, 0d);
        }

        var reader = new WKTReader();
        var center = reader.Read(source.Shape).Centroid;
        // Y is returned as Latitude and X as Longitude, following the usual WKT order of longitude
        // first.
        return (center.Y, center.X);
    }
}

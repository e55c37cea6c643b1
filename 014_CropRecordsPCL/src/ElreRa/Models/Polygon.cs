/*
 * Maps a polygon with five optional text attributes and any number of LSG line strings, each of
 * which nests its own PNT points.
 */
using System.Xml.Serialization;

namespace ElreRa.Models;
public class Polygon
{
    [XmlAttribute("A")]
    public string PolygonType { get; set; } = string.Empty;

    [XmlAttribute("B")]
    public string PolygonDesignator { get; set; } = string.Empty;

    [XmlAttribute("C")]
    public string PolygonArea { get; set; } = string.Empty;

    [XmlAttribute("D")]
    public string PolygonColour { get; set; } = string.Empty;

    [XmlAttribute("E")]
    public string PolygonId { get; set; } = string.Empty;

    //Element - not an attribute
    [XmlElement("LSG")]
    public List<LineString> LineStrings { get; set; } = [];


    /// <summary>
    /// Each method hides its attribute on write when the value is null or empty. The line string
    /// list needs no such method, because an empty list writes no elements.
    /// </summary>
    public bool ShouldSerializePolygonType() => !string.IsNullOrEmpty(PolygonType);
    public bool ShouldSerializePolygonDesignator() => !string.IsNullOrEmpty(PolygonDesignator);
    public bool ShouldSerializePolygonArea() => !string.IsNullOrEmpty(PolygonArea);
    public bool ShouldSerializePolygonColour() => !string.IsNullOrEmpty(PolygonColour);
    public bool ShouldSerializePolygonId() => !string.IsNullOrEmpty(PolygonId);
}

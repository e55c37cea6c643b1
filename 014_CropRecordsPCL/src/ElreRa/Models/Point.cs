/*
 * Maps one point to XML attributes A to I. Coordinates, height and accuracies stay unparsed
 * strings, so callers convert them.
 */
using System.Xml.Serialization;

namespace ElreRa.Models;
/// <summary>
/// Used as a PNT child by LineString and Partfield.
/// </summary>
public class Point
{
    [XmlAttribute("A")]
    public string PointType { get; set; } = string.Empty;

    [XmlAttribute("B")]
    public string PointDesignator { get; set; } = string.Empty;

    [XmlAttribute("C")]
    public string PointNorth { get; set; } = string.Empty;

    [XmlAttribute("D")]
    public string PointEast { get; set; } = string.Empty;

    [XmlAttribute("E")]
    public string PointUp { get; set; } = string.Empty;

    [XmlAttribute("F")]
    public string PointColour { get; set; } = string.Empty;

    [XmlAttribute("G")]
    public string PointId { get; set; } = string.Empty;

    [XmlAttribute("H")]
    public string HorizontalAccuracy { get; set; } = string.Empty;

    [XmlAttribute("I")]
    public string VerticalAccuracy { get; set; } = string.Empty;


    /// <summary>
    /// Every attribute, the id included, is optional on write. Null or empty values produce no
    /// attribute, so a point with only north and east set writes just C and D.
    /// </summary>
    public bool ShouldSerializePointType() => !string.IsNullOrEmpty(PointType);
    public bool ShouldSerializePointDesignator() => !string.IsNullOrEmpty(PointDesignator);
    public bool ShouldSerializePointNorth() => !string.IsNullOrEmpty(PointNorth);
    public bool ShouldSerializePointEast() => !string.IsNullOrEmpty(PointEast);
    public bool ShouldSerializePointUp() => !string.IsNullOrEmpty(PointUp);
    public bool ShouldSerializePointColour() => !string.IsNullOrEmpty(PointColour);
    public bool ShouldSerializePointId() => !string.IsNullOrEmpty(PointId);
    public bool ShouldSerializeHorizontalAccuracy() => !string.IsNullOrEmpty(HorizontalAccuracy);
    public bool ShouldSerializeVerticalAccuracy() => !string.IsNullOrEmpty(VerticalAccuracy);
}

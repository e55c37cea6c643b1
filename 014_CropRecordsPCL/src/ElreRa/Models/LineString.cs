/*
 * Maps a line string to XML: type, name, width, length, colour and id as text attributes, with its
 * PNT points nested as children.
 */
using System.Xml.Serialization;

namespace ElreRa.Models;
public class LineString
{
    [XmlAttribute("A")]
    public string LineStringType { get; set; } = string.Empty;

    [XmlAttribute("B")]
    public string LineStringDesignator { get; set; } = string.Empty;

    [XmlAttribute("C")]
    public string LineStringWidth { get; set; } = string.Empty;

    [XmlAttribute("D")]
    public string LineStringLength { get; set; } = string.Empty;

    [XmlAttribute("E")]
    public string LineStringColour { get; set; } = string.Empty;

    [XmlAttribute("F")]
    public string LineStringId { get; set; } = string.Empty;

    /// <summary>
    /// Points are read in document order and written in list order as repeated PNT children.
    /// </summary>
    [XmlElement("PNT")]
    public List<Point> Points { get; set; } = new();


    /// <summary>
    /// All six attributes are optional on write: any null or empty value is left out.
    /// </summary>
    public bool ShouldSerializeLineStringType() => !string.IsNullOrEmpty(LineStringType);
    public bool ShouldSerializeLineStringDesignator() => !string.IsNullOrEmpty(LineStringDesignator);
    public bool ShouldSerializeLineStringWidth() => !string.IsNullOrEmpty(LineStringWidth);
    public bool ShouldSerializeLineStringLength() => !string.IsNullOrEmpty(LineStringLength);
    public bool ShouldSerializeLineStringColour() => !string.IsNullOrEmpty(LineStringColour);
    public bool ShouldSerializeLineStringId() => !string.IsNullOrEmpty(LineStringId);
}

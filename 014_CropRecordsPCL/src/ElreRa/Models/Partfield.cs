using System.Xml.Serialization;

namespace ElreRa.Models;
public class Partfield
{
    /// <summary>
    /// PartfieldId is the only attribute here without a ShouldSerialize method, so it is written
    /// even when empty.
    /// </summary>
    [XmlAttribute("A")]
    public string PartfieldId { get; set; } = string.Empty;

    [XmlAttribute("B")]
    public string PartfieldCode { get; set; } = string.Empty;

    [XmlAttribute("C")]
    public string PartfieldDesignator { get; set; } = string.Empty;

    [XmlAttribute("D")]
    public string PartfieldArea { get; set; } = string.Empty;

    [XmlAttribute("E")]
    public string CustomerIdRef { get; set; } = string.Empty;

    [XmlAttribute("F")]
    public string FarmIdRef { get; set; } = string.Empty;

    [XmlAttribute("G")]
    public string CropTypeIdRef { get; set; } = string.Empty;

    [XmlAttribute("H")]
    public string CropVarietyIdRef { get; set; } = string.Empty;

    [XmlAttribute("I")]
    public string FieldIdRef { get; set; } = string.Empty;

    /// <summary>
    /// Each list becomes repeated child elements, written in declaration order as PLN, LSG, PNT,
    /// then GAN; an empty list writes nothing.
    /// </summary>
    [XmlElement("PLN")]
    public List<Polygon> Polygons { get; set; } = new();

    [XmlElement("LSG")]
    public List<LineString> LineStrings { get; set; } = new();

    [XmlElement("PNT")]
    public List<Point> Points { get; set; } = new();

    [XmlElement("GAN")]
    public List<GuidanceAllocation> GuidanceAllocations { get; set; } = new();

    /// <summary>
    /// The remaining attributes are dropped when null or empty.
    /// </summary>
    public bool ShouldSerializePartfieldCode() => !string.IsNullOrEmpty(PartfieldCode);
    public bool ShouldSerializePartfieldDesignator() => !string.IsNullOrEmpty(PartfieldDesignator);
    public bool ShouldSerializePartfieldArea() => !string.IsNullOrEmpty(PartfieldArea);
    public bool ShouldSerializeCropTypeIdRef() => !string.IsNullOrEmpty(CropTypeIdRef);
    public bool ShouldSerializeCropVarietyIdRef() => !string.IsNullOrEmpty(CropVarietyIdRef);
    public bool ShouldSerializeFieldIdRef() => !string.IsNullOrEmpty(FieldIdRef);
    public bool ShouldSerializeCustomerIdRef() => !string.IsNullOrEmpty(CustomerIdRef);
    public bool ShouldSerializeFarmIdRef() => !string.IsNullOrEmpty(FarmIdRef);
}

/*
 * Maps a product group with an id, name and type. The id is written even when empty, while the
 * name and type are dropped when null or empty.
 */
using System.Xml.Serialization;

namespace ElreRa.Models;
public class ProductGroup
{
    [XmlAttribute("A")]
    public string ProductGroupId { get; set; } = string.Empty;

    [XmlAttribute("B")]
    public string ProductGroupDesignator { get; set; } = string.Empty;

    [XmlAttribute("C")]
    public string ProductGroupType { get; set; } = string.Empty;


    public bool ShouldSerializeProductGroupDesignator() => !string.IsNullOrEmpty(ProductGroupDesignator);
    public bool ShouldSerializeProductGroupType() => !string.IsNullOrEmpty(ProductGroupType);
}

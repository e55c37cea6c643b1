/*
 * Is the XFC root, holding seven lists of master data, each serialized as repeated child elements
 * named by its tag.
 */
using System.Xml.Serialization;

namespace ElreRa.Models;
[XmlRoot("XFC")]
public class ExternalFileContainer
{
    /// <summary>
    /// Lists are written in declaration order, so all PDT elements come before PGP; an empty list
    /// writes nothing.
    /// </summary>
    [XmlElement("PDT")]
    public List<Product> Products { get; set; } = new();

    [XmlElement("PGP")]
    public List<ProductGroup> ProductGroups { get; set; } = new();

    [XmlElement("WKR")]
    public List<Worker> Workers { get; set; } = new();

    [XmlElement("CTR")]
    public List<Customer> Customers { get; set; } = new();

    [XmlElement("FRM")]
    public List<Farm> Farms { get; set; } = new();

    [XmlElement("PFD")]
    public List<Partfield> Partfields { get; set; } = new();

    [XmlElement("CTP")]
    public List<CropType> CropTypes { get; set; } = new();
}

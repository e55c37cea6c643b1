/*
 * Pairs a referenced product id with a quantity as two text attributes, each left out of the
 * output when null or empty.
 */
using System.Xml.Serialization;

namespace ElreRa.Models;
public class ProductRelation
{
    [XmlAttribute("A")]
    public string ProductIdRef { get; set; } = string.Empty;

    [XmlAttribute("B")]
    public string QuantityValue { get; set; } = string.Empty;

    public bool ShouldSerializeProductIdRef() => !string.IsNullOrEmpty(ProductIdRef);
    public bool ShouldSerializeQuantityValue() => !string.IsNullOrEmpty(QuantityValue);
}

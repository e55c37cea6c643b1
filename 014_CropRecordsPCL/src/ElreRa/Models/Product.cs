/*
 * Maps a product to XML attributes A to J. These cover its id, name, group and value presentation
 * references, quantity DDI, type, mixture quantity and three densities, and PRN relations to other
 * products follow as children.
 */
using System.Xml.Serialization;

namespace ElreRa.Models;
public class Product
{
    /// <summary>
    /// ProductId lacks a ShouldSerialize method, so it is written even when empty; every other
    /// attribute is dropped when null or empty.
    /// </summary>
    [XmlAttribute("A")]
    public string ProductId { get; set; } = string.Empty;

    [XmlAttribute("B")]
    public string ProductDesignator { get; set; } = string.Empty;

    [XmlAttribute("C")]
    public string ProductGroupIdRef { get; set; } = string.Empty;

    [XmlAttribute("D")]
    public string ValuePresentationIdRef { get; set; } = string.Empty;

    [XmlAttribute("E")]
    public string QuantityDdi { get; set; } = string.Empty;

    [XmlAttribute("F")]
    public string ProductType { get; set; } = string.Empty;

    [XmlAttribute("G")]
    public string MixtureRecipeQuantity { get; set; } = string.Empty;

    [XmlAttribute("H")]
    public string DensityMassPerVolume { get; set; } = string.Empty;

    [XmlAttribute("I")]
    public string DensityMassPerCount { get; set; } = string.Empty;

    [XmlAttribute("J")]
    public string DensityVolumePerCount { get; set; } = string.Empty;

    /// <summary>
    /// Each relation is a PRN child holding a referenced product id and a quantity, written in list
    /// order.
    /// </summary>
    [XmlElement("PRN")]
    public List<ProductRelation> ProductRelations { get; set; } = new();


    public bool ShouldSerializeProductDesignator() => !string.IsNullOrEmpty(ProductDesignator);
    public bool ShouldSerializeProductGroupIdRef() => !string.IsNullOrEmpty(ProductGroupIdRef);
    public bool ShouldSerializeValuePresentationIdRef() => !string.IsNullOrEmpty(ValuePresentationIdRef);
    public bool ShouldSerializeQuantityDdi() => !string.IsNullOrEmpty(QuantityDdi);
    public bool ShouldSerializeProductType() => !string.IsNullOrEmpty(ProductType);
    public bool ShouldSerializeMixtureRecipeQuantity() => !string.IsNullOrEmpty(MixtureRecipeQuantity);
    public bool ShouldSerializeDensityMassPerVolume() => !string.IsNullOrEmpty(DensityMassPerVolume);
    public bool ShouldSerializeDensityMassPerCount() => !string.IsNullOrEmpty(DensityMassPerCount);
    public bool ShouldSerializeDensityVolumePerCount() => !string.IsNullOrEmpty(DensityVolumePerCount);
}

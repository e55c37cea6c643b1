/*
 * Maps a farm record to XML attributes A to I, with address parts and a customer reference held as
 * plain text.
 */
using System.Xml.Serialization;

namespace ElreRa.Models;
public class Farm
{
    /// <summary>
    /// Unlike every other property here, FarmId has no ShouldSerialize method, so it is written
    /// even when empty and an empty A attribute still appears.
    /// </summary>
    [XmlAttribute("A")]
    public string FarmId { get; set; } = string.Empty;

    [XmlAttribute("B")]
    public string FarmDesignator { get; set; } = string.Empty;

    [XmlAttribute("C")]
    public string FarmStreet { get; set; } = string.Empty;

    [XmlAttribute("D")]
    public string FarmPOBox { get; set; } = string.Empty;

    [XmlAttribute("E")]
    public string FarmPostalCode { get; set; } = string.Empty;

    [XmlAttribute("F")]
    public string FarmCity { get; set; } = string.Empty;

    [XmlAttribute("G")]
    public string FarmState { get; set; } = string.Empty;

    [XmlAttribute("H")]
    public string FarmCountry { get; set; } = string.Empty;

    [XmlAttribute("I")]
    public string CustomerIdRef { get; set; } = string.Empty;


    /// <summary>
    /// Each of these drops its attribute when the value is null or empty, so a farm with only an id
    /// and name writes just A and B.
    /// </summary>
    public bool ShouldSerializeFarmDesignator() => !string.IsNullOrEmpty(FarmDesignator);
    public bool ShouldSerializeFarmStreet() => !string.IsNullOrEmpty(FarmStreet);
    public bool ShouldSerializeFarmPOBox() => !string.IsNullOrEmpty(FarmPOBox);
    public bool ShouldSerializeFarmPostalCode() => !string.IsNullOrEmpty(FarmPostalCode);
    public bool ShouldSerializeFarmCity() => !string.IsNullOrEmpty(FarmCity);
    public bool ShouldSerializeFarmState() => !string.IsNullOrEmpty(FarmState);
    public bool ShouldSerializeFarmCountry() => !string.IsNullOrEmpty(FarmCountry);
    public bool ShouldSerializeCustomerIdRef() => !string.IsNullOrEmpty(CustomerIdRef);
}

/*
 * Holds one process data variable: a DDI, its value and optional references to a product, device
 * element and value presentation, all as text attributes A to E.
 */
using System.Xml.Serialization;

namespace ElreRa.Models;
public class ProcessDataVariable
{
    [XmlAttribute("A")]
    public string ProcessDataDdi { get; set; } = string.Empty;

    [XmlAttribute("B")]
    public string ProcessDataValue { get; set; } = string.Empty;

    [XmlAttribute("C")]
    public string ProductIdRef { get; set; } = string.Empty;

    [XmlAttribute("D")]
    public string DeviceElementIdRef { get; set; } = string.Empty;

    [XmlAttribute("E")]
    public string ValuePresentationIdRef { get; set; } = string.Empty;


    /// <summary>
    /// Any attribute whose text is null or empty is left out when serializing, the DDI and value
    /// included.
    /// </summary>
    public bool ShouldSerializeProcessDataDdi() => !string.IsNullOrEmpty(ProcessDataDdi);
    public bool ShouldSerializeProcessDataValue() => !string.IsNullOrEmpty(ProcessDataValue);
    public bool ShouldSerializeProductIdRef() => !string.IsNullOrEmpty(ProductIdRef);
    public bool ShouldSerializeDeviceElementIdRef() => !string.IsNullOrEmpty(DeviceElementIdRef);
    public bool ShouldSerializeValuePresentationIdRef() => !string.IsNullOrEmpty(ValuePresentationIdRef);
}

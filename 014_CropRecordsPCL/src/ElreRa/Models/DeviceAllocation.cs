/*
 * Holds one device allocation as three text attributes plus any number of ASP allocation stamps,
 * each written as a repeated child element with no wrapper.
 */
using System.Xml.Serialization;

namespace ElreRa.Models;
public class DeviceAllocation
{
    [XmlAttribute("A")]
    public string ClientNAME { get; set; } = string.Empty;
    [XmlAttribute("B")]
    public string ClientNAMEMask { get; set; } = string.Empty;
    [XmlAttribute("C")]
    public string DeviceIdRef { get; set; } = string.Empty;
    [XmlElement("ASP")]
    public List<AllocationStamp> AllocationStamps { get; set; } = new();
    /// <summary>
    /// Empty or null text drops the attribute on write.
    /// </summary>
    public bool ShouldSerializeClientNAME() => !string.IsNullOrEmpty(ClientNAME);
    public bool ShouldSerializeClientNAMEMask() => !string.IsNullOrEmpty(ClientNAMEMask);
    public bool ShouldSerializeDeviceIdRef() => !string.IsNullOrEmpty(DeviceIdRef);
}

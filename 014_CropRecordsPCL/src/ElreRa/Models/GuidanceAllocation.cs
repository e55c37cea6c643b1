/*
 * Links a partfield to a guidance group by reference and carries any ASP allocation stamps as
 * repeated child elements.
 */
using System.Xml.Serialization;

namespace ElreRa.Models;
public class GuidanceAllocation
{
    [XmlAttribute("A")]
    public string GuidanceGroupIdRef { get; set; } = string.Empty;
    [XmlElement("ASP")]
    public List<AllocationStamp> AllocationStamps { get; set; } = new();
    public bool ShouldSerializeGuidanceGroupIdRef() => !string.IsNullOrEmpty(GuidanceGroupIdRef);
}

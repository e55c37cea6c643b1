/*
 * Is the ISO11783_TaskData root: five version and origin attributes, then XFR file references and
 * TSK tasks as repeated child elements, written in that order.
 */
using System.Xml.Serialization;

namespace ElreRa.Models;
[XmlRoot("ISO11783_TaskData")]
public class TaskData
{
    /// <summary>
    /// VersionMajor and VersionMinor have no ShouldSerialize method, so they are written even when
    /// empty; the other three attributes are dropped when null or empty.
    /// </summary>
    [XmlAttribute("VersionMajor")]
    public string VersionMajor { get; set; } = string.Empty;

    [XmlAttribute("VersionMinor")]
    public string VersionMinor { get; set; } = string.Empty;

    [XmlAttribute("ManagementSoftwareManufacturer")]
    public string ManagementSoftwareManufacturer { get; set; } = string.Empty;

    [XmlAttribute("ManagementSoftwareVersion")]
    public string ManagementSoftwareVersion { get; set; } = string.Empty;

    [XmlAttribute("DataTransferOrigin")]
    public string DataTransferOrigin { get; set; } = string.Empty;

    [XmlElement("XFR")]
    public List<ExternalFileReference> ExternalFileReferences { get; set; } = [];

    [XmlElement("TSK")]
    public List<TaskItem> Tasks { get; set; } = [];


    public bool ShouldSerializeManagementSoftwareManufacturer() => !string.IsNullOrEmpty(ManagementSoftwareManufacturer);
    public bool ShouldSerializeManagementSoftwareVersion() => !string.IsNullOrEmpty(ManagementSoftwareVersion);
    public bool ShouldSerializeDataTransferOrigin() => !string.IsNullOrEmpty(DataTransferOrigin);
}

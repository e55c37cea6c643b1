/*
 * Stores the filename and preserve attributes of one file reference as text, leaving either one
 * out of the output when it is null or empty.
 */
using System.Xml.Serialization;

namespace ElreRa.Models;
public class ExternalFileReference
{
    [XmlAttribute("A")]
    public string Filename { get; set; } = string.Empty;

    [XmlAttribute("B")]
    public string Preserve { get; set; } = string.Empty;

    public bool ShouldSerializeFilename() => !string.IsNullOrEmpty(Filename);
    public bool ShouldSerializePreserve() => !string.IsNullOrEmpty(Preserve);
}

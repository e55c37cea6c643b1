/*
 * Holds one crop-health row, serialized as a CropHealth element, with all values defaulting to
 * empty.
 */
using System.Xml.Serialization;

#nullable disable
namespace RenraTec.Reports;

[XmlType("CropHealth")]
public class FieldScoutingReportCropHealth
{
  public string CropHealthName { get; set; } = "";

  public string Severity { get; set; } = "";

  public string Distribution { get; set; } = "";
}

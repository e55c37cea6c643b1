/*
 * One observed weed with its stage, severity and distribution, serialized as a Weed element inside
 * its group.
 */
using System.Xml.Serialization;

#nullable disable
namespace RenraTec.Reports
{
  [XmlType("Weed")]
  public class FieldScoutingReportWeed
  {
    public string WeedName { get; set; } = "";

    public string Stage { get; set; } = "";

    public string Severity { get; set; } = "";

    public string Distribution { get; set; } = "";
  }
}

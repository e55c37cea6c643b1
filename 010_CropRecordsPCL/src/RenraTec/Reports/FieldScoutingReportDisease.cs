/*
 * One disease row copied from an observation detail, serialized as a Disease element with empty
 * defaults.
 */
using System.Xml.Serialization;

#nullable disable
namespace RenraTec.Reports
{
  [XmlType("Disease")]
  public class FieldScoutingReportDisease
  {
    public string DiseaseName { get; set; } = "";

    public string Severity { get; set; } = "";

    public string Distribution { get; set; } = "";
  }
}

/*
 * One insect row serialized as an Insect element; unlike the disease row, its values default to a
 * single apostrophe.
 */
using System.Xml.Serialization;

#nullable disable
namespace RenraTec.Reports
{
  [XmlType("Insect")]
  public class FieldScoutingReportInsect
  {
    public string InsectName { get; set; } = "\'";

    public string Severity { get; set; } = "\'";

    public string Distribution { get; set; } = "\'";
  }
}

/*
 * A single weed type's weeds, serialized as a WeedGroup element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

#nullable disable
namespace RenraTec.Reports
{
  [XmlType("WeedGroup")]
  public class FieldScoutingReportWeedGroup
  {
    private string weedGroupName = "";

    public string WeedGroupName
    {
      get => this.weedGroupName;
      set => this.weedGroupName = value;
    }

    /// <summary>
    /// Rebuilt on every read as one heading, "Weeds: " plus the group name, such as "Weeds: Grass".
    /// The setter discards values. ShouldSerializeWeedGroupHeadings makes XmlSerializer write the
    /// heading only when the group has weeds.
    /// </summary>
    public List<WeedGroupHeading> WeedGroupHeadings
    {
      get
      {
        return new List<WeedGroupHeading>()
        {
          new WeedGroupHeading()
          {
            WeedGroupHeadingName = "Weeds: " + this.WeedGroupName
          }
        };
      }
      set
      {
      }
    }

    public bool ShouldSerializeWeedGroupHeadings() => this.Weeds.Count > 0;

    public List<FieldScoutingReportWeed> Weeds { get; set; } = new List<FieldScoutingReportWeed>();
  }
}

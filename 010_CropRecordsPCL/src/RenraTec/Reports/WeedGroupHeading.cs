/*
 * Heading text for a weed group, which FieldScoutingReportWeedGroup sets to "Weeds: " plus the
 * group name.
 */
#nullable disable
namespace RenraTec.Reports
{
  public class WeedGroupHeading
  {
    public string WeedGroupHeadingName { get; set; } = "";
  }
}

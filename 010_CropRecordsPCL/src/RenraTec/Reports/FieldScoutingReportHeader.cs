/*
 * Report header holding the farm name and logo image path, both starting as a single apostrophe.
 */
#nullable disable
namespace RenraTec.Reports
{
  public class FieldScoutingReportHeader
  {
    public string FarmName { get; set; } = "\'";

    public string ConsultantLogo { get; set; } = "\'";
  }
}

/*
 * Footer lines of the scouting report; each starts as a single apostrophe until the loader sets
 * it.
 */
#nullable disable
namespace RenraTec.Reports
{
  public class FieldScoutingReportFooter
  {
    public string ConsultantInfoLine1 { get; set; } = "\'";

    public string ConsultantInfoLine2 { get; set; } = "\'";

    public string DatePrinted { get; set; } = "\'";
  }
}

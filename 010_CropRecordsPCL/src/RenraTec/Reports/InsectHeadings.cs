/*
 * Holds one heading string, empty by default.
 */
#nullable disable
namespace RenraTec.Reports
{
  public class InsectHeadings
  {
    public string InsectHeading { get; set; } = "";
  }
}

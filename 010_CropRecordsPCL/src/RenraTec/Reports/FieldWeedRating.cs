/*
 * Wraps one weed rating value; FieldReportFieldLoader adds one only when the observation's
 * severity is non-empty.
 */
#nullable disable
namespace RenraTec.Reports
{
  public class FieldWeedRating
  {
    public string FieldWeedRatingName { get; set; } = "";
  }
}

/*
 * Wraps one volunteer rating value; FieldReportFieldLoader adds one only when the observation's
 * rating is non-empty.
 */
#nullable disable
namespace RenraTec.Reports
{
  public class FieldVolunteerRating
  {
    public string FieldVolunteerRatingName { get; set; } = "";
  }
}


/*
 * Pairs a zone number with its rate; Clone returns a separate object holding both values.
 */
namespace CropRecordsPCL.Models.VariableRate.VariableRatePrescription.ProductZoneNutrients
{
  public class ZoneRateDto
  {
    public int Zone { get; set; }
    public double Rate { get; set; }

    public ZoneRateDto Clone()
    {
      return new ZoneRateDto
      {
        Zone = this.Zone,
        Rate = this.Rate
      };
    }
  }
}

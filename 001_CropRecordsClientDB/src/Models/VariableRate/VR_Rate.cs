/*
 * A single rate value and its unit. Clone returns a separate object with the same two values, so
 * setting Rate on the copy leaves the original unchanged.
 */
namespace CropRecordsClientDB.Models.VariableRate
{
    public class VR_Rate
    {
        public double Rate { get; set; }
        public string RateUnit { get; set; }

        public VR_Rate()
        {
            Rate = 0.0;
            RateUnit = "";
        }

        public VR_Rate(double rate, string rateUnit)
        {
            Rate = rate;
            RateUnit = rateUnit;
        }
        public VR_Rate Clone()
        {
            return new VR_Rate(this.Rate, this.RateUnit);
        }
    }
}

/*
 * Ten zone rates sharing one unit string; the array starts at ten zeros.
 */
namespace CropRecordsClientDB.Models.VariableRate
{
    public class VR_TenZoneRates
    {
        public double[] Rates { get; set; }
        public string RateUnit { get; set; }

        public VR_TenZoneRates()
        {
            Rates = new double[10];
            RateUnit = "";
        }

    }
}

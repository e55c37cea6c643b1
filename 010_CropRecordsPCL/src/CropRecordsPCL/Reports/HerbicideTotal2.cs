/*
 * Running total for the summary loader; it adds rate, rate type and summed acres so that per-field
 * rows can be keyed on rate.
 */
namespace CropRecordsPCL.Reports
{
    class HerbicideTotal2
    {
        public string Herbicide { get; set; } = "";
        public double TotalQuantityOfProduct { get; set; }
        public string TotalQuantityUnit { get; set; } = "";
        public string Rate { get; set; } = "";

        public string RateType { get; set; } = "";
        public double Acres { get; set; }
    }
}

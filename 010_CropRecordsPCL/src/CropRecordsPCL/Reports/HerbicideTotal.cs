/*
 * Running total of one herbicide in one unit, summed by the herbicide-used loader.
 */
namespace CropRecordsPCL.Reports
{
    class HerbicideTotal
    {
        public string Herbicide { get; set; } = "";
        public double TotalQuantityOfProduct { get; set; }
        public string TotalQuantityUnit { get; set; } = "";
    }
}

/*
 * Gives the fixed order of partner invoice charge columns as a list of labels. A private method
 * builds a position-to-label dictionary on each call, and the public method sorts it by key and
 * keeps only the labels, so list index 0 holds position 1.
 */
namespace CropRecordsPCL.Models;
public static class PartnerInvoiceColumnOrder
{
    private static Dictionary<int, string> GetPartnerInvoiceColumnOrderDictionary()
    {
        // Keys run from 1 to 30 with no gaps; labels that differ only in case or spelling, such as
        // the two map development entries, each hold their own position in the list.
        return new Dictionary<int, string> {
            { 1, "Field Data Collection & Map Development" },
            { 2, "Field data collection & map development" },
            { 3, "New SWAT" },
            { 4, "Jan-Jun mapping" },
            { 5, "New Field Soil Sampling" },
            { 6, "Soil Sampling" },
            { 7, "Soil Test Package" },
            { 8, "Sampling Depth" },
            { 9, "Additonal Nutrient Test" },
            { 10, "Additional Nutrients" },
            { 11, "Addition Soil Test" },
            { 12, "Additional Soil Test" },
            { 13, "P and K Analysis" },
            { 14, "P and K testing" },
            { 15, "Additional Nutrient Test" },
            { 16, "Annual Soil Sampling" },
            { 17, "Additional Lab Fees" },
            { 18, "Double Depth" },
            { 19, "Fertility Plans & In-Season Agronomic Assessments" },
            { 20, "RX Files Made By Beldavio" },
            { 21, "RX Files" },
            { 22, "Scouting Module" },
            { 23, "July-Dec Full Farm Scouting" },
            { 24, "Jan-Jun Full Farm Scouting" },
            { 25, "Scouting" },
            { 26, "Full Farm Scouting" },
            { 27, "SWAT CAM" },
            { 28, "YPP" },
            { 29, "Mapping Credit" },
            { 30, "$1000 demo credit" }
        };
    }

    /// <summary>
    /// Gets the Partner Invoice Column Order list
    /// </summary>
    public static List<string> GetPartnerInvoiceColumnOrderList()
    {
        // Sorting by key, rather than relying on dictionary enumeration order, fixes the sequence;
        // a fresh list is returned on each call.
        return GetPartnerInvoiceColumnOrderDictionary().OrderBy(x => x.Key).Select(x => x.Value).ToList();
    }
}

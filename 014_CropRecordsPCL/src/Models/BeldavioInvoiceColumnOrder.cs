/*
 * Gives the fixed order of the Beldavio invoice charge columns: a private dictionary maps
 * positions 1 to 4 to column labels, and the public method returns those labels in key order.
 */
namespace CropRecordsPCL.Models;
public static class BeldavioInvoiceColumnOrder
{
    private static Dictionary<int, string> GetBeldavioInvoiceColumnOrderDictionary()
    {
        return new Dictionary<int, string> {
            { 1, "SWAT MAPS" },
            { 2, "Min. Map Development Fee (Difference)" },
            { 3, "Variable Rate Prescriptions" },
            { 4, "Scouting" },
        };
    }

    /// <summary>
    /// Gets the Beldavio Invoice Column Order list (Beldavio only)
    /// </summary>
    public static List<string> GetBeldavioInvoiceColumnOrderList()
    {
        // A new dictionary and list are built on each call, so every caller gets its own list and
        // may change it freely.
        return GetBeldavioInvoiceColumnOrderDictionary().OrderBy(x => x.Key).Select(x => x.Value).ToList();
    }
}

/*
 * Named price list with an area unit and a list of tiers, each tier holding its own charges.
 */
using CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListTiers;

namespace CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists
{
    public interface IInvoicePriceList
    {
        Guid InvoicePriceListID { get; set; }
        string ListName { get; set; }
        string AcresUnit { get; set; }
        List<IInvoicePriceListTier> PriceListTiers { get; set; }
        void Save();
    }
}

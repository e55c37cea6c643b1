/*
 * Pairs one price-list charge with the area unit string a builder uses when turning it into an
 * invoice charge.
 */
using CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListCharges;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges
{
    public interface IInvoiceChargeBuilderChargeDetails
    {
        IInvoicePriceListCharge Charge { get; set; }
        string AcresUnit { get; set; }
    }
}

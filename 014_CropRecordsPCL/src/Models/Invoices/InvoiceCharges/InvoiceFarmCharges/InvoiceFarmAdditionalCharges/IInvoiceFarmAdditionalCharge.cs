using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceAdditionalCharges;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFarmCharges.InvoiceFarmAdditionalCharges
{
    /// <summary>
    /// A farm charge added by hand.
    /// </summary>
    public interface IInvoiceFarmAdditionalCharge : IInvoiceFarmCharge, IInvoiceAdditionalCharge
    {
    }
}

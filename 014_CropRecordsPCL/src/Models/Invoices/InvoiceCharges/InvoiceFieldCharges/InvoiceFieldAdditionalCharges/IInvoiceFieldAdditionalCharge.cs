using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceAdditionalCharges;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldAdditionalCharges
{
    /// <summary>
    /// A field charge added by hand.
    /// </summary>
    public interface IInvoiceFieldAdditionalCharge : IInvoiceFieldCharge, IInvoiceAdditionalCharge
    {
    }
}

/*
 * Farm charge payment data: the common payment fields plus a nullable invoice farm ID, whereas the
 * charge ID it pays is non-nullable.
 */
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceChargePayments;
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldChargePayments;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFarmCharges.InvoiceFarmChargePayments
{
    public interface IInvoiceFarmChargePaymentProperties : IInvoiceChargePayment
    {
        Guid? InvoiceFarmID { get; set; }
    }
}

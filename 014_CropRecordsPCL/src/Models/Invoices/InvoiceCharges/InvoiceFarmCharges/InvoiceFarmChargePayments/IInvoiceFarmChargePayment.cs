namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFarmCharges.InvoiceFarmChargePayments
{
    /// <summary>
    /// A farm charge payment with its operations.
    /// </summary>
    public interface IInvoiceFarmChargePayment : IInvoiceFarmChargePaymentProperties, IInvoiceFarmChargePaymentMethods
    {
    }
}

/*
 * A payment against one invoice charge. It holds the amount, the payment time in ticks, a billable
 * flag, and both the charge ID and the charge object.
 */
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFarmCharges.InvoiceFarmChargePayments;
using System;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceChargePayments
{
    public interface IInvoiceChargePayment
    {
        Guid InvoiceChargePaymentID { get; set; }
        Guid InvoiceChargeID { get; set; }
        double Amount { get; set; }
        long PaymentDateTicks { get; set; }
        bool Billable { get; set; }
        IInvoiceCharge Charge { get; set; }
        void Save();
    }
}

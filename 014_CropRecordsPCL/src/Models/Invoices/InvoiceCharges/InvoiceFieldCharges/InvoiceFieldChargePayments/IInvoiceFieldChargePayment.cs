/*
 * Field charge payment: the common payment fields plus a nullable invoice field ID.
 */
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceChargePayments;
using System;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldChargePayments
{
    public interface IInvoiceFieldChargePayment : IInvoiceChargePayment
    {
        Guid? InvoiceFieldID { get; set; }
    }
}

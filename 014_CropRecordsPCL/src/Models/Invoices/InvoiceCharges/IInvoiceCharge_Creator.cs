/*
 * Single entry point that creates charges for the span between a start date and an end date.
 */
using System;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges
{
    public interface IInvoiceCharge_Creator
    {
        void CreateCharges(DateTime startDate, DateTime endDate);
    }
}

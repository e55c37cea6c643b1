/*
 * Records the ID of the contact who created an additional charge.
 */
using CropRecordsPCL.Models.Invoices.InvoiceCharges;
using System;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceAdditionalCharges
{
    public interface IInvoiceAdditionalCharge

    {
        Guid CreatedByContactID { get; set; }
    }
}

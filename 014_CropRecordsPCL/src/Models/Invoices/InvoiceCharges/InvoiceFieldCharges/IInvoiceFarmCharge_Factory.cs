/*
 * Turns one database row into a farm charge object.
 */
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFarmCharges;
using System.Data;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges
{
    public interface IInvoiceFarmCharge_Factory
    {
        IInvoiceFarmCharge LoadCharge(DataRow dr1);
    }
}

/*
 * Turns one database row into a field charge object.
 */
using System.Data;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges
{
    public interface IInvoiceFieldCharge_Factory
    {
        IInvoiceFieldCharge LoadCharge(DataRow dr1);
    }
}

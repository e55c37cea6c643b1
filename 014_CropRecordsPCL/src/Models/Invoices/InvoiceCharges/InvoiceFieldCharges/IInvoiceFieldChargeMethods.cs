/*
 * Reload and load-by-charge-ID operations inherited by each field charge interface shown here.
 */
namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges
{
    public interface IInvoiceFieldChargeMethods
    {
        bool Reload ();
        bool Load (Guid invoiceChargeID);
    }
}

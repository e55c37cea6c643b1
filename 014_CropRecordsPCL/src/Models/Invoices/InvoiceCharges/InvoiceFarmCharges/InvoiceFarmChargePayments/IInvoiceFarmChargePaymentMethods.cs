/*
 * Reload, load, clear and save operations for a farm charge payment, loaded either by payment ID
 * or from a data row.
 */
using System.Data;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFarmCharges.InvoiceFarmChargePayments
{
    public interface IInvoiceFarmChargePaymentMethods
    {
        bool Reload();
        bool Load(Guid invoiceChargePaymentID);
        bool LoadFromDataRow(DataRow dr1);
        void ClearObject();
        void Save();
    }
}

/*
 * Load, reload, clear, save and delete operations for one field on an invoice.
 */
using System.Data;

namespace CropRecordsPCL.Models.Invoices.InvoiceFields
{
    public interface IInvoiceFieldMethods
    {
        bool Reload();
        bool Load(Guid invoiceFieldID);
        bool LoadFromDataRow(DataRow dr1);
        void ClearObject();
        void Save();
        void Delete();
    }
}

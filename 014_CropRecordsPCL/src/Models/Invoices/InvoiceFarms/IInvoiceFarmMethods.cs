/*
 * Operations on one farm within an invoice. It loads, reloads, clears, saves and deletes its row,
 * computes an async total, and asynchronously loads its invoice fields and farm charge payments.
 */
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFarmCharges.InvoiceFarmChargePayments;
using CropRecordsPCL.Models.Invoices.InvoiceFields;
using System.Data;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.Invoices.InvoiceFarms
{
    public interface IInvoiceFarmMethods
    {
        Task<double> Total();
        bool Reload();
        bool Load(Guid invoiceFarmID);
        bool LoadFromDataRow(DataRow dr1);
        void ClearObject();
        void Save();
        void Delete();
        Task<List<IInvoiceField>> LoadFields();
        Task<List<IInvoiceFarmChargePayment>> LoadFarmChargePayments();
    }
}

/*
 * Data for one farm on an invoice: its IDs and name, GPS area with its unit, an annual and a new
 * acreage total, and async access to its charge payments and fields.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFarmCharges.InvoiceFarmChargePayments;
using CropRecordsPCL.Models.Invoices.InvoiceFields;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.Invoices.InvoiceFarms
{
    public interface IInvoiceFarmProperties
    {
        Guid InvoiceFarmID { get; set; }
        Guid InvoiceID { get; set; }
        Guid FarmID { get; set; }
        string FarmName { get; set; }
        double AcresGPS { get; set; }
        string AcresUnit { get; set; }
        double TotalAnnualSwatMapAcres { get; set; }
        double TotalNewSwatMapAcres { get; set; }
        /// <summary>
        /// These are methods returning tasks rather than properties; the methods interface has
        /// loaders with the same result types.
        /// </summary>
        Task<List<IInvoiceFarmChargePayment>> ChargePayments();
        Task<List<IInvoiceField>> Fields();
    }
}

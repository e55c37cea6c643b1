/*
 * Data for one field on an invoice. It links to its invoice farm and gives async access to its
 * charge payments and total.
 */
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldChargePayments;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.Invoices.InvoiceFields
{
    public interface IInvoiceFieldProperties
    {
        Guid InvoiceFieldID { get; set; }

        Guid InvoiceFarmID { get; set; }
        Guid FieldID { get; set; }
        string FieldName { get; set; }
        Task<List<IInvoiceFieldChargePayment>> ChargePayments();
        /// <summary>
        /// Here the total sits on the properties interface, while the farm keeps its total among
        /// its methods.
        /// </summary>
        Task<double> Total();
    }
}

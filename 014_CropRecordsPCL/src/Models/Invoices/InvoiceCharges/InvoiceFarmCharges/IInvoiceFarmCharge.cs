/*
 * Farm-level invoice charge: the full base charge contract plus the farm it is billed against.
 */
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges;
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldScoutingCharges;
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldVariableRatePrescriptionExportCharges;
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldWorkOrderCharges.InvoiceFieldWorkOrderSoilTestCharge;
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldWorkOrderCharges.InvoiceFieldWorkOrderSwatMapsCharge;
using System;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFarmCharges
{
    public interface IInvoiceFarmCharge : IInvoiceCharge
    {
        /// <summary>
        /// Settable here, whereas IInvoiceFieldChargeProperties exposes FarmID and FieldID as
        /// read-only.
        /// </summary>
        Guid FarmID { get; set; }
    }
}

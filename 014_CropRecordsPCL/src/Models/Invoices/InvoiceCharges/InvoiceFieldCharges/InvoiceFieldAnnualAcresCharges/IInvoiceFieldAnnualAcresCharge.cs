/*
 * Field charge raised for a field's annual acres, keyed by crop year and season and carrying the
 * annual acreage figure.
 */
using CropRecordsPCL.Models.Invoices.InvoiceFields;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldAnnualAcresCharges
{
    public interface IInvoiceFieldAnnualAcresCharge
        : IInvoiceFieldCharge, IInvoiceFieldChargeProperties, IInvoiceFieldChargeMethods
    {
        int CropYear { get; set; }
        string Season { get; set; }
        double AnnualAcres { get; set; }
    }
}

/*
 * Builds the annual acres charges for one field annual acres record as a list, so one record can
 * yield several charges or none.
 */
using CropRecordsPCL.Models.Invoices.InvoiceCharges;
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldAnnualAcresCharges
{
    public interface IInvoiceFieldAnnualAcresCharge_Builder : IInvoiceCharge_Builder
    {
        List<IInvoiceFieldAnnualAcresCharge> BuildCharges(IFieldAnnualAcres fieldAnnualAcres);
    }
}

/*
 * Builds scouting charges from one weed observation, returned as a list that may hold several
 * charges or none.
 */
using CropRecordsPCL.Models.Invoices.InvoiceCharges;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldVariableRatePrescriptionExportCharges
{
    public interface IInvoiceFieldScoutingCharge_Builder : IInvoiceCharge_Builder
    {
        List<IInvoiceFieldScoutingCharge> BuildCharges(IWeedObservation weedObservation);
    }
}

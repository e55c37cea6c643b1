/*
 * Builds the charges for a single prescription export, returning a list that can hold any number
 * of charges.
 */
namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldVariableRatePrescriptionExportCharges
{
    public interface IInvoiceFieldVariableRatePrescriptionExportCharge_Builder : IInvoiceCharge_Builder
    {
        List<IInvoiceFieldVariableRatePrescriptionExportCharge> BuildCharges(IVariableRatePrescriptionExport variableRatePrescriptionExport);
    }
}

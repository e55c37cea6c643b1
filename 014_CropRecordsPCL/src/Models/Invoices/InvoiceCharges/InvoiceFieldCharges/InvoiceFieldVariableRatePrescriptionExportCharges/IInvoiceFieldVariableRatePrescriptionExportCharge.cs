/*
 * Field charge raised for one variable rate prescription export, identified by that export's ID.
 */
namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldVariableRatePrescriptionExportCharges
{
    public interface IInvoiceFieldVariableRatePrescriptionExportCharge
        : IInvoiceFieldCharge, IInvoiceFieldChargeProperties, IInvoiceFieldChargeMethods
    {
        Guid VariableRatePrescriptionExportID { get; set; }
    }
}

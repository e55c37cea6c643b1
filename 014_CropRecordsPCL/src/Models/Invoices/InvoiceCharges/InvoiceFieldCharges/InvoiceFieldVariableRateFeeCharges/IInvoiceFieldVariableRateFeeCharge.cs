/*
 * Field charge for a variable rate fee, tied to one prescription ID and one crop year.
 */
namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldVariableRateFeeCharges
{
    public interface IInvoiceFieldVariableRateFeeCharge 
        : IInvoiceFieldCharge, IInvoiceFieldChargeProperties, IInvoiceFieldChargeMethods
    {
        Guid VariableRatePrescriptionID { get; set; }
        int CropYear { get; set; }
    }
}

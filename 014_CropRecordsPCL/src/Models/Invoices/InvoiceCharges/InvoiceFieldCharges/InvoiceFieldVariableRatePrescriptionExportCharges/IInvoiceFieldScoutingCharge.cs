/*
 * Field scouting charge tied to one weed observation ID, on top of the common field charge
 * members.
 */
namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldVariableRatePrescriptionExportCharges
{
    public interface IInvoiceFieldScoutingCharge
        : IInvoiceFieldCharge, IInvoiceFieldChargeProperties, IInvoiceFieldChargeMethods
    {
        Guid WeedObservationID { get; set; }
    }
}

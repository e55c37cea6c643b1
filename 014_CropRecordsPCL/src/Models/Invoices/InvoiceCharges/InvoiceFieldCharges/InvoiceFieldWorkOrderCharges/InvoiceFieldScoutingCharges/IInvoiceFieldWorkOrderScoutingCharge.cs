/*
 * Work order scouting charge carrying both the inherited work order ID and its own weed
 * observation ID.
 */
namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldWorkOrderCharges.InvoiceFieldScoutingCharges
{
    public interface IInvoiceFieldWorkOrderScoutingCharge
        : IInvoiceFieldWorkOrderCharge, IInvoiceFieldCharge, IInvoiceFieldChargeProperties, IInvoiceFieldChargeMethods
    {
        Guid WeedObservationID { get; set; }
    }
}

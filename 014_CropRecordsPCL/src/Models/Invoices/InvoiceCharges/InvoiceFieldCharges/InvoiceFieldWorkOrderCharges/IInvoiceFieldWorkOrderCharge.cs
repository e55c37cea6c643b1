/*
 * Field charge tied to one field work order; the scouting and billable-acres work order charges
 * extend it.
 */
namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldWorkOrderCharges
{
    public interface IInvoiceFieldWorkOrderCharge
        : IInvoiceFieldCharge, IInvoiceFieldChargeProperties, IInvoiceFieldChargeMethods
    {
        Guid FieldWorkOrderID { get; set; }
    }
}

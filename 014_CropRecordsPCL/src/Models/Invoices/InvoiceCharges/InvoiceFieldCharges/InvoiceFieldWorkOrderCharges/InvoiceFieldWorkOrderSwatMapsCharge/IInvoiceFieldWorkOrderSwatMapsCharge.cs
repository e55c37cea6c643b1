/*
 * Work order charge that adds its own billable acres figure, separate from the GPS, nominal and
 * override areas on the base charge.
 */
namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldWorkOrderCharges.InvoiceFieldWorkOrderSwatMapsCharge
{
    public interface IInvoiceFieldWorkOrderSwatMapsCharge
        : IInvoiceFieldWorkOrderCharge, IInvoiceFieldCharge, IInvoiceFieldChargeProperties, IInvoiceFieldChargeMethods
    {
        double BillableAcres { get; set; }
}
}

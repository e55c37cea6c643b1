namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldWorkOrderCharges.InvoiceFieldWorkOrderSoilTestCharge
{
    /// <summary>
    /// A soil test work order charge.
    /// </summary>
    public interface IInvoiceFieldWorkOrderSoilTestCharge
        : IInvoiceFieldWorkOrderCharge, IInvoiceFieldCharge, IInvoiceFieldChargeProperties, IInvoiceFieldChargeMethods
    {
    }
}

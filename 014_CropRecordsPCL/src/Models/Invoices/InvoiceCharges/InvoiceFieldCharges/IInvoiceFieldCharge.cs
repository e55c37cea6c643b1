namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges
{
    /// <summary>
    /// A charge owned by a field, with its loading operations.
    /// </summary>
    public interface IInvoiceFieldCharge : IInvoiceFieldChargeProperties, IInvoiceFieldChargeMethods
    {
    }
}

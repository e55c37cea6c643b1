namespace CropRecordsPCL.Models.Invoices.InvoiceFarms
{
    /// <summary>
    /// A farm's part of an invoice, with its operations.
    /// </summary>
    public interface IInvoiceFarm : IInvoiceFarmProperties, IInvoiceFarmMethods
    {
    }
}

namespace CropRecordsPCL.Models.Invoices.InvoiceFields
{
    /// <summary>
    /// A field's part of an invoice, with its operations.
    /// </summary>
    public interface IInvoiceField : IInvoiceFieldProperties, IInvoiceFieldMethods
    {
    }
}

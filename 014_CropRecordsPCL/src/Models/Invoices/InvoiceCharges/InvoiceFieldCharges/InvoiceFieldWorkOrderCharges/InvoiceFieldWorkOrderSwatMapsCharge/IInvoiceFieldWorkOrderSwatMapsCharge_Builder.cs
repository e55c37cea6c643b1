
/*
 * Builds the charges for one field work order as a list, the same shape as the soil test builder.
 */
namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldWorkOrderCharges.InvoiceFieldWorkOrderSwatMapsCharge
{
    public interface IInvoiceFieldWorkOrderSwatMapsCharge_Builder : IInvoiceCharge_Builder
    {
        List<IInvoiceFieldWorkOrderSwatMapsCharge> BuildCharges(IFieldWorkOrder fieldWorkOrder);
    }
}


/*
 * Builds exactly one scouting charge from a field work order, while the other work order builders
 * return lists.
 */
namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldWorkOrderCharges.InvoiceFieldScoutingCharges
{
    public interface IInvoiceFieldWorkOrderScoutingCharge_Builder : IInvoiceCharge_Builder
    {
        IInvoiceFieldWorkOrderScoutingCharge BuildCharge(IFieldWorkOrder fieldWorkOrder);
    }
}
